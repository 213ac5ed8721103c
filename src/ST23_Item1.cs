/*
 * Drags this item after the mouse and, on release, picks one of four Stage23Manager actions from
 * the drop-zone trigger it overlaps, then frees its item-list slot and destroys itself. There is
 * one flag per tag, "drop1" to "drop4", set on trigger enter and cleared on exit, so several can
 * be true at once. The drop1 action also needs OtaCheck to report true. A release over no zone, or
 * over drop1 alone while OtaCheck is false, returns the item to its drag-start local position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class ST23_Item1 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    //Start位置
    Vector3 startR;
    //RectTransform型の変数r
    RectTransform r;
    //ドロップした判定1
    bool inDrop1;
    //ドロップした判定2
    bool inDrop2;
    //ドロップした判定3
    bool inDrop3;
    //ドロップした判定4
    bool inDrop4;

    public void OnBeginDrag(PointerEventData e)
    {
        r = GetComponent<RectTransform>();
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
        //StageManager探してくる
        Stage23Manager mgr
            = GameObject.Find("StageManager").GetComponent<Stage23Manager>();

        // Asked on every release, even when no flag is set, because the manager is looked up
        // before any branch is tested.
        bool otaLost = mgr.OtaCheck();
        
        // Branch order sets the priority. With drop1 and drop3 both overlapped and otaLost false,
        // the first test fails and the item goes to CoinToStore3; with otaLost true it goes to
        // CoinToStore1.
        if (inDrop1 && otaLost) //drop1の上でドロップした場合
        {
            mgr.CoinToStore1();
            TagCheck();
            Destroy(this.gameObject);
        }
        else if (inDrop2) //drop2の上で離した場合
        {
            mgr.CoinToStore2();
            TagCheck();
            Destroy(this.gameObject);
        }
        else if (inDrop3) //drop3の上で離した場合
        {
            mgr.CoinToStore3();
            TagCheck();
            Destroy(this.gameObject);
        }
        else if (inDrop4) //drop4の上で離した場合
        {
            mgr.CoinToOta();
            TagCheck();
            Destroy(this.gameObject);
        }
        else //つかんだものと違う場所で離した場合
        {
            //左表示をStart位置に戻す
            r.localPosition = startR;
        }
  
    }

    //トリガー衝突判定
    void OnTriggerEnter2D(Collider2D other)
    {
        // Only one flag changes per event, and a collider with any other tag is ignored.
        if (other.gameObject.tag == "drop1")
        {
            inDrop1 = true;
        }
        else if (other.gameObject.tag == "drop2")
        {
            inDrop2 = true;
        }
        else if (other.gameObject.tag == "drop3")
        {
            inDrop3 = true;
        }
        else if (other.gameObject.tag == "drop4")
        {
            inDrop4 = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "drop1")
        {
            inDrop1 = false;
        }
        else if (other.gameObject.tag == "drop2")
        {
            inDrop2 = false;
        }
        else if (other.gameObject.tag == "drop3")
        {
            inDrop3 = false;
        }
        else if (other.gameObject.tag == "drop4")
        {
            inDrop4 = false;
        }
    }

    //ゲットアイテムリスト側にタグを渡す
    private void TagCheck()
    {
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
