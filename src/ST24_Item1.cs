/*
 * Drags the item after the mouse and, on release, uses it in one of two stage variants. Over a
 * "drop1" trigger it calls BoardToDaisha on the Stage24aManager found on "StageManager"; over a
 * "drop2" trigger it calls BoardToPoint on the Stage24bManager there. After either call, TagCheck
 * frees the item's slot through ItemlistManager and the object is destroyed. Any other release
 * restores the drag-start local position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class ST24_Item1 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    //Start位置
    Vector3 startR;
    //RectTransform型の変数r
    RectTransform r;
    //ドロップした判定
    bool inDrop1;
    bool inDrop2;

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

    /// <summary>
    /// inDrop1 is tested first, so if both zones overlap the item at release, the Stage24aManager
    /// path wins.
    /// </summary>
    public void OnEndDrag(PointerEventData e)
    {
        //もし、ドロップしていた場合
        if (inDrop1)
        {
            //StageManager探してくる
            Stage24aManager mgr
                = GameObject.Find("StageManager").GetComponent<Stage24aManager>();

            mgr.BoardToDaisha();
            TagCheck();
            Destroy(this.gameObject);   
        }
        else if (inDrop2) 
        {
            // This looks up the same object name as the other branch but fetches a different
            // component type, so each branch needs its own manager on that object.
            Stage24bManager mgr
                = GameObject.Find("StageManager").GetComponent<Stage24bManager>();

            mgr.BoardToPoint();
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
        // Each flag follows its own tag, and entering one zone leaves the other flag untouched.
        if (other.gameObject.tag == "drop1")
        {
            inDrop1 = true;
        }
        else if (other.gameObject.tag == "drop2")
        {
            inDrop2 = true;
        }
    }

    //トリガー衝突判定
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
