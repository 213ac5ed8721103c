/*
 * Lets a UI item be dragged under the mouse and dropped on a target tagged drop1, accepted only
 * when the Stage19Manager allows it. A trigger flag tracks overlap with the target. On release
 * over it, BoolCheck(3) must return true. OtaToPoint then runs, the inventory slot named by this
 * object's tag is updated and the item is destroyed. Otherwise, the item snaps back to the local
 * position saved when the drag began.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ST19_Item3 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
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
        this.transform.position = Camera.main.ScreenToWorldPoint(mPos);
    }

    public void OnEndDrag(PointerEventData e)
    {
        if (inDrop == true)
        {
            Stage19Manager sm = GameObject.Find("StageManager")
                .GetComponent<Stage19Manager>();

            // This uses the same BoolCheck(3) gate as the HeadToPoint item, so both are refused
            // until that check turns true.
            bool setFoot = sm.BoolCheck(3);

            if (setFoot == true)
            {
                sm.OtaToPoint();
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
            // With no overlap at release, the item snaps back without touching the manager.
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
