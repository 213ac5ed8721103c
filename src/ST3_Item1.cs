/*
 * Makes the item follow the mouse while dragged and tracks, through the 2D trigger callbacks,
 * whether it overlaps the drop zone. On release it either runs the stage action or returns to the
 * local position cached when the drag started.
 */
using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// A release over "drop1" hands the item to Stage3Manager through ShovelToCrack, frees its slot and
/// removes it.
/// </summary>
public class ST3_Item1 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    //Start位置
    Vector3 startR;
    //RectTransform型の変数r
    RectTransform r;
    //ドロップした判定
    bool inDrop;

    public void OnBeginDrag(PointerEventData e)
    {
        r = GetComponent<RectTransform>();
        // OnDrag moves the world position, but the restore writes this local value back, so the
        // item returns to the same spot within its parent.
        startR = r.localPosition;
    }

    public void OnDrag(PointerEventData e)
    {
        Vector3 pos = Input.mousePosition;
        pos.z = 10.0f;
        transform.position = Camera.main.ScreenToWorldPoint(pos);

    }


    public void OnEndDrag(PointerEventData e)
    {
        //もし、ドロップしていた場合
        if (inDrop)
        {
            //StageManager探してくる
            Stage3Manager mgr
                = GameObject.Find("StageManager").GetComponent<Stage3Manager>();

            mgr.ShovelToCrack();
            TagCheck();
            Destroy(this.gameObject);   
        }
        else
        {
            //左表示をStart位置に戻す
            r.localPosition = startR;
        }
    }

    //トリガー衝突判定
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "drop1")
        {
            // Set on entry only for drop1; colliders with other tags leave the flag as it was.
            inDrop = true;
        }
    }

    //トリガー衝突判定
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "drop1")
        {
            inDrop = false;
        }
    }
    
    //ゲットアイテムリスト側にタグを渡す
    private void TagCheck()
    {
        // The item's own tag picks the slot: tag "space3" sends "space3", and a tag outside space1
        // to space4 sends nothing.
        ItemlistManager mgr = GameObject.Find("UIManager").GetComponent<ItemlistManager>();

        //もし、アタッチしたGameObjectのtagがspace1だったら
        if (this.tag == "space1")
        {
            mgr.SpaceUpdate("space1");
        }
        //もし、アタッチしたGameObjectのtagがspace2だったら
        else if (this.tag == "space2")
        {
            mgr.SpaceUpdate("space2");
        }
        //もし、アタッチしたGameObjectのtagがspace3だったら
        else if (this.tag == "space3")
        {
            mgr.SpaceUpdate("space3");
        }
        //もし、アタッチしたGameObjectのtagがspace4だったら
        else if (this.tag == "space4")
        {
            mgr.SpaceUpdate("space4");
        }
    
    }
}
