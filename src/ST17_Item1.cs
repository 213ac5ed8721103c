/*
 * Drags an item with the pointer and spends it on either of two drop zones, or snaps it back. The
 * trigger callbacks keep two flags: inDrop1 for colliders tagged "drop1" and inDrop2 for "drop2".
 * A release over the first calls ChemiToBeaker on Stage17Manager, and a release over the second
 * calls ChemiToFlask. Either way TagCheck frees the item-list slot and the item is destroyed;
 * otherwise it returns to its saved local position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ST17_Item1 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    Vector3 startR;
    RectTransform r;
    bool inDrop1 = false;
    bool inDrop2 = false;

    public void OnBeginDrag(PointerEventData e)
    {
        r = GetComponent<RectTransform>();
        startR = r.localPosition;
    }

    public void OnDrag(PointerEventData e)
    {
        var tmpPos = Input.mousePosition;
        // z is the distance in front of the camera; the mouse's z of 0 would put the item at the
        // camera.
        tmpPos.z = 10.0f;
        transform.position = Camera.main.ScreenToWorldPoint(tmpPos);
    }

    public void OnEndDrag(PointerEventData e)
    {
        // If the item overlaps both zones at release, drop1 wins and only ChemiToBeaker runs.
        if (inDrop1 == true)
        {

            Stage17Manager stage17Manager = GameObject.Find("StageManager").GetComponent<Stage17Manager>();
            stage17Manager.ChemiToBeaker();
            TagCheck();
            Destroy(this.gameObject);
        }

        else if(inDrop2 == true)
        {
            Stage17Manager stage17Manager = GameObject.Find("StageManager").GetComponent<Stage17Manager>();
            stage17Manager.ChemiToFlask();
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
        if (other.gameObject.tag == "drop1") inDrop1 = true;
        else if (other.gameObject.tag == "drop2") inDrop2 = true;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "drop1") inDrop1 = false;
        else if (other.gameObject.tag == "drop2") inDrop2 = false;
    }

    /// <summary>
    /// Only the tags space1 to space4 free a slot, each passing its own name; other tags call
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
