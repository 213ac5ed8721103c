/*
 * Lets a UI item be dragged under the mouse and dropped on a target tagged drop3. A trigger flag
 * records whether the item currently overlaps that target. On release, an overlap calls
 * FlaskToDesk on the Stage17Manager, updates the inventory slot named by this object's tag and
 * destroys the item. Otherwise, the item snaps back to the local position saved when the drag
 * began.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ST17_Item3 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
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
        // The distance from the camera used by ScreenToWorldPoint keeps the item 10 units in front
        // of the main camera.
        mPos.z = 10;
        this.transform.position = Camera.main.ScreenToWorldPoint(mPos);
    }

    public void OnEndDrag(PointerEventData e)
    {
        if (inDrop == true)
        {
            Stage17Manager sm = GameObject.Find("StageManager")
                .GetComponent<Stage17Manager>();

            sm.FlaskToDesk();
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
        // Only the drop3 target counts here; overlapping any other tagged collider leaves the flag
        // unchanged.
        if (other.gameObject.tag == "drop3")
        {
            inDrop = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "drop3")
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
