/*
 * Drags an item with the pointer, then spends it on a drop zone or snaps it back. Trigger
 * callbacks hold inDrop true while it overlaps a collider tagged "drop1". Releasing there calls
 * BookToYan on Stage12Manager, frees the item-list slot through TagCheck and destroys the item.
 * Releasing anywhere else restores the local position saved when the drag began.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ST12_Item1 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    Vector3 startR;
    RectTransform r;
    bool inDrop = false;

    public void OnBeginDrag(PointerEventData e)
    {
        r = GetComponent<RectTransform>();
        startR = r.localPosition;
    }

    public void OnDrag(PointerEventData e)
    {
        var bookPos = Input.mousePosition;
        // z is the distance in front of the camera; the mouse's z of 0 would place the item at the
        // camera itself.
        bookPos.z = 10.0f;
        transform.position = Camera.main.ScreenToWorldPoint(bookPos);
    }

    public void OnEndDrag(PointerEventData e)
    {
        if (inDrop == true)
        {
            Stage12Manager stage12Manager = GameObject.Find("StageManager").GetComponent<Stage12Manager>();
            stage12Manager.BookToYan();
            TagCheck();
            Destroy(this.gameObject);
        }
        else
        {
            r.localPosition = startR;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "drop1") inDrop = true;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "drop1") inDrop = false;
    }

    /// <summary>
    /// Only the tags space1 to space4 free a slot, each passing its own name; any other tag makes
    /// no SpaceUpdate call.
    /// </summary>
    void TagCheck()
    {
        ItemlistManager itemlistManager = GameObject.Find("UIManager").GetComponent<ItemlistManager>();
        if (this.tag == "space1")
        {
            itemlistManager.SpaceUpdate("space1");
        }
        else if (this.tag == "space2")
        {
            itemlistManager.SpaceUpdate("space2");
        }
        else if (this.tag == "space3")
        {
            itemlistManager.SpaceUpdate("space3");
        }
        else if (this.tag == "space4")
        {
            itemlistManager.SpaceUpdate("space4");
        }
    }
}
