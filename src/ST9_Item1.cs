/*
 * Lets an item be dragged with the pointer and, on release, returns it to the local position it
 * had when the drag began.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ST9_Item1 : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    //アイテム関連
    private Vector3 startR;
    private RectTransform r;

    //ドラッグの開始時にやる処理
    public void OnBeginDrag(PointerEventData e)
    {
        //元の位置を記録しておく
        r = GetComponent<RectTransform>();
        // The position is saved in local space so that OnEndDrag can put it back exactly, whatever
        // the parent's layout.
        startR = r.localPosition;
    }

    //ドラッグ中やる処理
    public void OnDrag(PointerEventData e)
    {
        //マウスの現在座標を取得する
        Vector3 mousePos = Input.mousePosition;
        // ScreenToWorldPoint needs a depth. A z of 10 places the point 10 units in front of the
        // main camera, and the pointer comes from Input.mousePosition rather than the event data.
        mousePos.z = 10.0f;
        this.transform.position = Camera.main.ScreenToWorldPoint(mousePos);
    }

    //ドラッグ終了時にやる処理
    public void OnEndDrag(PointerEventData e)
    {
        //元の位置に戻す
        r.localPosition = startR;
    }

    //タグで場所を更新
    private void TagCheck()
    {
        ItemlistManager itemlistmanager = GameObject.Find("UIManager").GetComponent<ItemlistManager>();

        if (this.tag == "space1")
        {
            itemlistmanager.SpaceUpdate("space1");
        }
        else if (this.tag == "space2")
        {
            itemlistmanager.SpaceUpdate("space2");
        }
        else if (this.tag == "space3")
        {
            itemlistmanager.SpaceUpdate("space3");
        }
        else if (this.tag == "space4")
        {
            itemlistmanager.SpaceUpdate("space4");
        }
    }
}
