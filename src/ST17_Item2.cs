/*
 * Lets a UI item be dragged under the mouse and dropped on one of two targets, tagged drop1 and
 * drop2. Trigger callbacks keep one flag per target while the item overlaps it. When the drag
 * ends, drop1 calls ChemiToBeaker on the Stage17Manager and drop2 calls ChemiToFlask. Either way,
 * the inventory slot named by this object's tag is then updated and the item is destroyed. With
 * neither target overlapped, the item goes back to the local position saved when the drag began.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ST17_Item2 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Local position captured at drag start and restored on every rejected drop.
    /// </summary>
    private Vector3 startR;
    private RectTransform r;

    private bool inDrop1;
    private bool inDrop2;

    //드래그관련
    public void OnBeginDrag(PointerEventData e)
    {
        // The RectTransform is fetched when a drag begins, not at startup, so r is only set after
        // OnBeginDrag; OnEndDrag relies on that call order.
        r = GetComponent<RectTransform>();
        startR = r.localPosition;
    }

    public void OnDrag(PointerEventData e)
    {
        Vector3 mPos = Input.mousePosition;
        // ScreenToWorldPoint reads z as the distance in front of the camera, so the item sits 10
        // units ahead of the main camera, under the cursor.
        mPos.z = 10;
        this.transform.position = Camera.main.ScreenToWorldPoint(mPos);
    }

    public void OnEndDrag(PointerEventData e)
    {
        // drop1 is tested first, so if the item overlaps both targets at release, only the beaker
        // action runs.
        if (inDrop1 == true)
        {
            Stage17Manager sm = GameObject.Find("StageManager")
                .GetComponent<Stage17Manager>();

            sm.ChemiToBeaker();
            TagCheck();
            Destroy(this.gameObject);
        }
        else if (inDrop2 == true)
        {
            Stage17Manager sm = GameObject.Find("StageManager")
                .GetComponent<Stage17Manager>();

            sm.ChemiToFlask();
            TagCheck();
            Destroy(this.gameObject);
        }
        else
        {
            // Only localPosition is restored. The drag moved the world position, but resetting the
            // saved local value puts the item back in its original place within its parent.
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
