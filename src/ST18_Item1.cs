/*
 * Lets a UI item be dragged under the mouse and dropped on a target tagged drop1. Trigger enter
 * and exit events keep a flag set while the item overlaps that target. On release with the flag
 * set, CatsToBoard runs on the Stage18Manager, the inventory slot matching this object's tag is
 * updated and the item is destroyed. Otherwise, the item returns to its saved local position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ST18_Item1 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private Vector3 startR;
    private RectTransform r;

    private bool inDrop;

    //드래그관련
    public void OnBeginDrag(PointerEventData e)
    {
        // Position is saved per drag, so each new drag starts from wherever the item rests at that
        // moment.
        r = GetComponent<RectTransform>();
        startR = r.localPosition;
    }

    public void OnDrag(PointerEventData e)
    {
        Vector3 mPos = Input.mousePosition;
        mPos.z = 10;
        this.transform.position = Camera.main.ScreenToWorldPoint(mPos);
    }

    public void OnEndDrag(PointerEventData e)
    {
        if (inDrop == true)
        {
            Stage18Manager sm = GameObject.Find("StageManager")
                .GetComponent<Stage18Manager>();

            sm.CatsToBoard();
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
        // Only the four slot tags are recognised. For example, a tag of space2 calls
        // SpaceUpdate("space2"), while any other tag updates no slot even though the caller still
        // destroys the item.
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
