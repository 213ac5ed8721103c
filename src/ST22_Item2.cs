/*
 * Lets a UI item be dragged under the mouse, but each release returns it to the local position
 * saved when the drag began, so the drag alone never consumes it. The public TagCheck updates the
 * inventory slot named by this object's tag and then destroys the item.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ST22_Item2 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private Vector3 startR;
    private RectTransform r;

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
        // Releasing never triggers a drop; the item always snaps back.
        r.localPosition = startR;
    }

    public void TagCheck()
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

        // Destroy comes after the slot update, so the tag is read first. The object is removed
        // once the current frame's update finishes.
        Destroy(this.gameObject);
    }
}
