/*
 * Lets a UI item be dragged under the mouse and dropped on a target tagged drop1, but only under a
 * condition read from the Stage19Manager. A trigger flag tracks overlap with the target. On
 * release over it, BoolCheck(3) must return true for HeadToPoint to run, the matching inventory
 * slot to be updated and the item to be destroyed. In every other case, the item goes back to the
 * local position saved when the drag began.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ST19_Item1 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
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

            // Overlap alone is not enough. If BoolCheck(3) returns false, the drop is refused just
            // like a miss.
            bool setFoot = sm.BoolCheck(3);

            if (setFoot == true)
            {
                sm.HeadToPoint();
                TagCheck();
                Destroy(this.gameObject);
            }
            else
            {
                // A refused drop is handled exactly like a release away from the target: only the
                // saved local position is restored.
                r.localPosition = startR;
            }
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
