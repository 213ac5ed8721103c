/*
 * Lets a UI item be dragged under the mouse, with every release restoring the local position saved
 * when the drag began, so a drag never consumes it. The public TagCheck updates the inventory slot
 * named by this object's tag and then destroys the item.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ST22_Item4 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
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
        // Unconditional snap back; this item has no trigger flags.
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

        // This runs after the slot update, so SpaceUpdate sees the item's tag. The object is
        // removed at the end of the current frame.
        Destroy(this.gameObject);
    }
}
