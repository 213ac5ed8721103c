/*
 * Lets a UI item be dragged under the mouse and dropped on a target tagged drop1. Trigger events
 * keep a flag set while the item overlaps that target. On release with the flag set, ColorsToPoint
 * runs on the Stage20Manager, the inventory slot named by this object's tag is updated and the
 * item is destroyed. Otherwise, the item returns to the local position saved when the drag began.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ST20_Item1 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private Vector3 startR;
    private RectTransform r;

    private bool inDrop;

    //드래그관련
    public void OnBeginDrag(PointerEventData e)
    {
        r = GetComponent<RectTransform>();
        startR = r.localPosition;
    }

    public void OnDrag(PointerEventData e)
    {
        Vector3 mPos = Input.mousePosition;
        mPos.z = 10;
        // World position is set here, while the reset uses local position. Both refer to the same
        // transform, so the saved local value still undoes the move.
        this.transform.position = Camera.main.ScreenToWorldPoint(mPos);
    }

    public void OnEndDrag(PointerEventData e)
    {
        if (inDrop == true)
        {
            Stage20Manager sm = GameObject.Find("StageManager")
                .GetComponent<Stage20Manager>();

            sm.ColorsToPoint();
            // Runs before Destroy so the slot update reads this object's tag while it is still
            // alive.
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
