/*
 * Lets the player drag this item with the mouse and use it on a "drop1" trigger, but only when
 * Stage22Manager allows it. On release over drop1, the use goes ahead only if CheckOpen is true
 * and CheckUsedRope is false: BeltToWindow runs, TagCheck frees the item's slot through
 * ItemlistManager, and the object is destroyed. Any other release puts the item back at the local
 * position cached when the drag began.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class ST22_Item5 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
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
        // Cached at each drag start; OnEndDrag reads r and startR, so it relies on this having run
        // for the current drag.
        startR = r.localPosition;
    }

    public void OnDrag(PointerEventData e)
    {
        Vector3 pos = Input.mousePosition;
        // ScreenToWorldPoint takes z as the depth, so the item is placed 10 world units in front
        // of the main camera, under the cursor.
        pos.z = 10.0f;
        transform.position = Camera.main.ScreenToWorldPoint(pos);

    }

    public void OnEndDrag(PointerEventData e)
    {
        //もし、ドロップしていた場合
        if (inDrop)
        {
            //StageManager探してくる
            Stage22Manager mgr
                = GameObject.Find("StageManager").GetComponent<Stage22Manager>();

            bool open = mgr.CheckOpen(); //isOpenを調べる
            bool usedRope = mgr.CheckUsedRope(); //ロープ使ったか調べる

            // Example: with open true and usedRope true this test fails, so the item snaps back
            // even though it was over drop1.
            if (open == true && usedRope == false)
            {
                mgr.BeltToWindow();
                TagCheck();
                Destroy(this.gameObject);
            }
            else
            {
                //右表示をStart位置に戻す
                r.localPosition = startR;
            }

        }
        //ドロップしていない時は右表示を戻す
        else
        {
            r.localPosition = startR;
        }
    }

    //トリガー衝突判定
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "drop1")
        {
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
