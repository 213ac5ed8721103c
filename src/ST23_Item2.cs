/*
 * Lets the item be dragged after the mouse but never uses it: every release puts it back at the
 * local position cached in OnBeginDrag, and the trigger handlers do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class ST23_Item2 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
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
        startR = r.localPosition;
    }

    public void OnDrag(PointerEventData e)
    {
        // The position comes from Input.mousePosition, not from e, and z = 10 sets how far in
        // front of the main camera ScreenToWorldPoint places the item.
        Vector3 pos = Input.mousePosition;
        pos.z = 10.0f;
        transform.position = Camera.main.ScreenToWorldPoint(pos);

    }

    /// <summary>
    /// r is assigned only in OnBeginDrag, so this relies on a drag having begun first.
    /// </summary>
    public void OnEndDrag(PointerEventData e)
    {
        //左表示をStart位置に戻す
        r.localPosition = startR;
    }

    //トリガー衝突判定
    void OnTriggerEnter2D(Collider2D other)
    {
        
    }

    void OnTriggerExit2D(Collider2D other)
    {
        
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
