/*
 * Lets the item be dragged after the mouse and always returns it to its drag-start local position
 * on release; no drop zone is checked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class ST8_Item1 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    //Start位置
    Vector3 startR;
    //RectTransform型の変数r
    RectTransform r;

    public void OnBeginDrag(PointerEventData e)
    {
        r = GetComponent<RectTransform>();
        startR = r.localPosition;
    }

    public void OnDrag(PointerEventData e)
    {
        // The mouse position with depth 10 becomes a world point 10 units in front of the main
        // camera.
        Vector3 pos = Input.mousePosition;
        pos.z = 10.0f;
        transform.position = Camera.main.ScreenToWorldPoint(pos);

    }

    /// <summary>
    /// Every release ends here, whatever the item is over, and it relies on r being set in
    /// OnBeginDrag.
    /// </summary>
    public void OnEndDrag(PointerEventData e)
    {
        //左表示をStart位置に戻す
        r.localPosition = startR;
    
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
