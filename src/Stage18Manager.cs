/*
 * Runs one stage as a set of tap handlers and coroutines that share three flags. Taking the cats
 * and then placing them on the board sets usedCats. Ringing the bell after that plays TapBell_2,
 * which sets setBoss, and only then does tapping the door lead to Clear. Ringing the bell or
 * tapping the door before those steps runs a failure sequence that ends in StageOut, and each of
 * these endings first shows blockPanel so later taps are blocked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage18Manager : MonoBehaviour
{
    GameObject prefabs;
    GameObject blockPanel;
    UIManager uiManager;

    public GameObject buka0;
    public GameObject buka6;
    public GameObject buka7;
    public GameObject buka26;
    public GameObject buka52;

    public GameObject boss1;
    public GameObject boss1_b;
    public Image boss1_bImg;
    public Sprite boss16;
    public GameObject boss17;

    public GameObject bell1;
    public GameObject bell2;
    public GameObject cats;

    public GameObject board_R;
    public GameObject board_L;

    public Image door;
    public Sprite door2;

    /// <summary>
    /// Set only by CatsToBoard; TapBell reads it to choose between the success path and the boss
    /// failure path.
    /// </summary>
    bool usedCats;
    /// <summary>
    /// Set by TapBell_2 after the bell rings with the cats placed; it is the only thing that makes
    /// TapDoor take the opening branch.
    /// </summary>
    bool setBoss;
    /// <summary>
    /// Set once the bell rings on the success path, so any later TapBell call does nothing.
    /// </summary>
    bool ringBell;

    int thisStageNo = 18;

    /// <summary>
    /// Looks up scene objects by name; every tap handler below uses blockPanel or uiManager, so
    /// Start must have run before any of them.
    /// </summary>
    void Start()
    {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();

        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
    }

    IEnumerator BossStop()
    {
        LeanTween.moveLocal(boss1, new Vector3(10, 202, 0), 0.8f);
        // The wait is 0.5 s longer than the 0.8 s tween, so the boss stands still briefly before
        // the failure screen.
        yield return new WaitForSeconds(1.3f);
        uiManager.StageOut(1);
        AudioManager.instance.SoundSE("RESULT", 2);
    }

    public void TapDoor()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();

        if (setBoss) //鐘が鳴ったら開く
        {
            door.sprite = door2;
            buka0.SetActive(false);
            buka26.SetActive(true);
            AudioManager.instance.SoundSE("STAGE", 1);
            Invoke(nameof(Clear), 1.5f);
        }
        else
        {
            StartCoroutine(TapDoor_Out());
        }
    }

    IEnumerator TapDoor_Out()
    {
        buka0.SetActive(false);
        buka6.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        door.sprite = door2;
        AudioManager.instance.SoundSE("STAGE", 12);
        boss1_b.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        boss1_bImg.sprite = boss16;
        buka6.SetActive(false);
        buka7.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 3);
        yield return new WaitForSeconds(1f);

        uiManager.StageOut(1);
        AudioManager.instance.SoundSE("RESULT", 2);
    }

    void Clear()
    {
        uiManager.StageClear(1);
        AudioManager.instance.SoundSE("RESULT", 0);

        ResourcesManager.instance.PictureCollectionManager(20);

        // Only raises the saved CLEAR value: with CLEAR at 17 it becomes 18, with CLEAR at 25 it
        // stays 25.
        if (PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
        { PlayerPrefs.SetInt("CLEAR", thisStageNo); }
    }

    public void TapBell() //特定の条件で鐘が鳴ります
    {
        if (!ringBell)
        {
            buka0.SetActive(false);
            buka52.SetActive(true);
            bell1.SetActive(false);
            bell2.SetActive(true);
            AudioManager.instance.SoundSE("STAGE", 23);

            // Without usedCats the bell still switches to bell2, but ringBell stays false and the
            // boss failure path runs instead.
            if (usedCats)
            {
                blockPanel.SetActive(true);
                StartCoroutine(TapBell_2());
                ringBell = true;
            }
            else
            {
                blockPanel.SetActive(true);
                uiManager.BtnsFalse();
                boss1.SetActive(true);
                StartCoroutine(BossStop());
            }
        }
    }

    IEnumerator TapBell_2() //鐘が鳴ったら猫お見送り
    {
        // blockPanel is hidden again at the end, so play continues and the next door tap takes the
        // opening branch.
        yield return new WaitForSeconds(1.5f);
        buka52.SetActive(false);
        buka0.SetActive(true);
        setBoss = true;
        boss17.SetActive(true);
        blockPanel.SetActive(false);
    }

    public void TapCats() //猫に触った時の挙動
    {
        // The guard only blocks taps once CatsToBoard has set usedCats.
        if (!usedCats)
        {
            cats.SetActive(false);
            uiManager.OpenDialog(24);
            uiManager.NumberCheck(1);
            board_R.SetActive(true);
            ResourcesManager.instance.ItemCollectionManager(12);
        }
    }

    public void CatsToBoard()
    {
        board_L.SetActive(false);
        cats.SetActive(true);
        cats.transform.localPosition = new Vector2(-137, 105);
        usedCats = true;
        AudioManager.instance.SoundSE("STAGE", 4);
    }
}
