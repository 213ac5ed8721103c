/*
 * Lets a UI item be dragged under the mouse and dropped on a target tagged drop1, gated by two
 * Stage22Manager checks. A trigger flag tracks overlap with the target. On release over it, the
 * drop is accepted only when CheckOpen returns true and CheckUsedBelt returns false. RopeToWindow
 * then runs, the inventory slot named by this object's tag is updated and the item is destroyed.
 * Any other outcome sends the item back to its saved local position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ST22_Item1 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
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
            Stage22Manager sm = GameObject.Find("StageManager")
                .GetComponent<Stage22Manager>();

            // Both values are read at release time, so state changed during the drag is taken into
            // account.
            bool open = sm.CheckOpen();
            bool usedBelt = sm.CheckUsedBelt();

            // Worked case: open true and usedBelt false accepts the drop, while open true and
            // usedBelt true snaps the item back.
            if (open == true && usedBelt == false)
            {
                sm.RopeToWindow();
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
            r.localPosition = startR;
        }
    }

    //드롭체크
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "drop1")
        {
            inDrop = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.tag == "drop1")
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
