/*
 * Makes an item draggable with the pointer. If it is released while overlapping a collider tagged
 * drop1, it tells the stage manager to change the fixture, reports its slot tag to the item list
 * and destroys itself; otherwise it snaps back to where the drag began. The 2D trigger callbacks
 * keep inDrop1 up to date during the drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ST9_Item2 : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    //アイテム関連
    private Vector3 startR;
    private RectTransform r;

    //その他
    private bool inDrop1;

    //ドラッグの開始時にやる処理
    public void OnBeginDrag(PointerEventData e)
    {
        //元の位置を記録しておく
        r = GetComponent<RectTransform>();
        startR = r.localPosition;
    }

    //ドラッグ中やる処理
    public void OnDrag(PointerEventData e)
    {
        //マウスの現在座標を取得する
        Vector3 mousePos = Input.mousePosition;
        mousePos.z = 10.0f;
        this.transform.position = Camera.main.ScreenToWorldPoint(mousePos);
    }

    //ドラッグ終了時にやる処理
    public void OnEndDrag(PointerEventData e)
    {
        //位置に応じて処理
        if (inDrop1) //什器に入るとき
        {
            //什器変更
            var s9manager = GameObject.Find("StageManager").GetComponent<Stage9Manager>();
            s9manager.UniformToYan();
            // TagCheck runs before Destroy, which only takes effect at the end of the frame, so
            // this.tag can still be read. A tag other than space1 to space4 reports nothing.
            TagCheck();

            //消去
            Destroy(this.gameObject);
        }
        else //元の位置に戻す
        {
            // Releasing outside drop1 restores the local position recorded in OnBeginDrag.
            r.localPosition = startR;
        }
    }

    //ドロップ位置に入ったとき
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "drop1")
        {
            // Entering and exiting only drop1-tagged colliders changes the flag, so other overlaps
            // do not affect the drop.
            inDrop1 = true;
        }
    }

    //ドロップ位置から出たとき
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "drop1")
        {
            inDrop1 = false;
        }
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
