/*
 * Lets a UI item be dragged under the mouse and dropped on one of two targets, tagged drop1 and
 * drop2, each tracked by its own trigger flag. On release, drop1 calls ChalkToPoint on the
 * Stage20Manager and drop2 calls ChalkToWall. Either drop then updates the inventory slot named by
 * this object's tag and destroys the item. With neither target overlapped, the item snaps back to
 * the local position saved when the drag began.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ST20_Item2 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private Vector3 startR;
    private RectTransform r;

    /// <summary>
    /// Set on entering and cleared on leaving the drop1 target; inDrop2 does the same for drop2, so
    /// both can be true at once.
    /// </summary>
    private bool inDrop1;
    private bool inDrop2;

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
        // When both flags are set, this branch wins, so the point action takes priority over the
        // wall action.
        if (inDrop1 == true)
        {
            Stage20Manager sm = GameObject.Find("StageManager")
                .GetComponent<Stage20Manager>();

            sm.ChalkToPoint();
            TagCheck();
            Destroy(this.gameObject);
        }
        else if (inDrop2 == true)
        {
            Stage20Manager sm = GameObject.Find("StageManager")
                .GetComponent<Stage20Manager>();

            sm.ChalkToWall();
            TagCheck();
            Destroy(this.gameObject);
        }
        else
        {
            // No target overlapped, so the item is only put back.
            r.localPosition = startR;
        }
    }

    //드롭체크
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "drop1")
        {
            inDrop1 = true;
        }
        else if (other.gameObject.tag == "drop2")
        {
            inDrop2 = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        // Each flag is cleared only by leaving a collider with its own tag; leaving one target
        // leaves the other flag as it was.
        if (other.gameObject.tag == "drop1")
        {
            inDrop1 = false;
        }
        else if (other.gameObject.tag == "drop2")
        {
            inDrop2 = false;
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
