/*
 * Lets a UI item be dragged under the mouse and dropped on a target tagged drop1. A trigger flag
 * records overlap with that target. On release with the flag set, BibsToMobs runs on the
 * Stage2Manager, the inventory slot named by this object's tag is updated and the item is
 * destroyed. Otherwise, the item returns to the local position saved when the drag began.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ST2_Item1 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private Vector3 startR;
    private RectTransform r;

    private bool inDrop;

    public void OnBeginDrag(PointerEventData e)
    {
        r = GetComponent<RectTransform>();
        // Captured on every drag start, so a later failed drop returns the item to where that drag
        // began.
        startR = r.localPosition;
    }

    public void OnDrag(PointerEventData e)
    {
        //드래그시 마우스 위치에 아이템이 따라옴
        Vector3 mPos = Input.mousePosition;
        mPos.z = 10;
        this.transform.position = Camera.main.ScreenToWorldPoint(mPos);
    }

    public void OnEndDrag(PointerEventData e)
    {
        if (inDrop == true)
        {
            Stage2Manager sm = GameObject.Find("StageManager")
                .GetComponent<Stage2Manager>();

            sm.BibsToMobs();
            TagCheck();
            Destroy(this.gameObject);
        }
        else
        {
            r.localPosition = startR;
        }
    }

    //드롭체크
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "drop1")
        {
            // The flag stays true until OnTriggerExit2D sees the same tag, so it reflects overlap
            // at the moment of release.
            inDrop = true; 
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "drop1")
        {
            inDrop = false;
        }
    }

    private void TagCheck()
    {
        ItemlistManager im = GameObject.Find("UIManager")
            .GetComponent<ItemlistManager>();

        if (this.tag == "space1")
        {
            im.SpaceUpdate("space1");
        }
        else if (this.tag == "space2")
        {
            im.SpaceUpdate("space2");
        }
        else if (this.tag == "space3")
        {
            im.SpaceUpdate("space3");
        }
        else if (this.tag == "space4")
        {
            im.SpaceUpdate("space4");
        }
    }
}
