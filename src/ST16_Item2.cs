/*
 * Drags an item with the pointer, then spends it on a drop zone or snaps it back. Trigger
 * callbacks hold inDrop true while it overlaps a collider tagged "drop2". Releasing there calls
 * TankToToilet on Stage16Manager, frees the item-list slot through TagCheck and destroys the item.
 * Releasing elsewhere restores the local position saved at drag start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ST16_Item2 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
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
        var tmpPos = Input.mousePosition;
        // z is the distance in front of the camera; the mouse's z of 0 would put the item at the
        // camera itself.
        tmpPos.z = 10.0f;
        transform.position = Camera.main.ScreenToWorldPoint(tmpPos);
    }

    public void OnEndDrag(PointerEventData e)
    {
        if (inDrop == true)
        {
            Stage16Manager stage16Manager = GameObject.Find("StageManager").GetComponent<Stage16Manager>();
            stage16Manager.TankToToilet();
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
        if (other.gameObject.tag == "drop2") inDrop = true;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "drop2") inDrop = false;
    }

    /// <summary>
    /// Only the tags space1 to space4 free a slot, each passing its own name; any other tag calls
    /// nothing.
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
