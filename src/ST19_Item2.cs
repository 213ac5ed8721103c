/*
 * Lets a UI item be dragged under the mouse and dropped on a target tagged drop1, gated by a
 * Stage19Manager check. A trigger flag tracks overlap with the target. On release over it, the
 * drop goes through only while BoolCheck(2) returns false. In that case FootToPoint runs, the
 * inventory slot named by this object's tag is updated and the item is destroyed. Otherwise, the
 * item returns to the local position saved at drag start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ST19_Item2 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private Vector3 startR;
    private RectTransform r;

    private bool inDrop;

    public void OnBeginDrag(PointerEventData e)
    {
        r = GetComponent<RectTransform>();
        // Saved here so that any rejected release can put the item back.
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
            Stage19Manager sm = GameObject.Find("StageManager")
                .GetComponent<Stage19Manager>();

            // The condition is the reverse of the stage 19 items that test BoolCheck(3): here a
            // true result from BoolCheck(2) refuses the drop.
            bool setHead = sm.BoolCheck(2);

            if (setHead == false)
            {
                sm.FootToPoint();
                TagCheck();
                Destroy(this.gameObject);
            }
            else
            {
                r.localPosition = startR;
            }
        }
        else
        {
            // Released away from drop1, so the manager is never consulted.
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
