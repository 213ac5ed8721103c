/*
 * Runs one stage whose outcome is decided in BossStop by two fields, openHead and outMan. Tapping
 * the mat starts BossStop while openHead is still false, which ends in StageOut. HeadToPoint,
 * through BukaInBox, and OtaToPoint set openHead true and outMan to "buka" or "ota" before
 * starting BossStop. The "buka" case still ends in StageOut, and only the "ota" case goes on to
 * BukaAway and Clear. Taking the head, foot and ota item opens dialogs, and BoolCheck exposes the
 * head and foot flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage19Manager : MonoBehaviour
{
    GameObject prefabs;
    GameObject blockPanel;
    UIManager uiManager;

    public GameObject buka0;
    public GameObject buka2;
    public GameObject buka27;
    public GameObject buka29;
    public GameObject buka31;

    public GameObject boss1;
    public GameObject boss2;
    public GameObject boss18;
    public GameObject boss19;

    public GameObject ota7;
    public GameObject ota9;

    public GameObject head;
    public GameObject foot;
    public Image footImg;
    public Sprite footSprite;
    public Sprite buka30;
    public Sprite ota8;

    public GameObject box;
    public GameObject mat1;
    public GameObject mat2;
    public Image tools3;
    public Sprite tools4;
    public GameObject item1;

    /// <summary>
    /// Guards TapTools so the tools open and ota7 appears once.
    /// </summary>
    bool toolsOpen;
    /// <summary>
    /// Set by FootToPoint; while true TapFoot does nothing, and BoolCheck returns it for any item
    /// number other than 2.
    /// </summary>
    bool setFoot;
    /// <summary>
    /// Starts true, turns false when TapHead takes the head, and turns true again in HeadToPoint.
    /// </summary>
    bool setHead = true;
    /// <summary>
    /// Chooses the branch in BossStop together with outMan; it is set true only in BukaInBox and
    /// OtaToPoint, and each of these also sets outMan.
    /// </summary>
    bool openHead;
    string outMan;

    int thisStageNo = 19;

    void Start()
    {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();

        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
    }

    void Clear()
    {
        uiManager.StageClear(1);
        AudioManager.instance.SoundSE("RESULT", 0);

        ResourcesManager.instance.PictureCollectionManager(23);

        if (PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
        { PlayerPrefs.SetInt("CLEAR", thisStageNo); }
    }

    IEnumerator BossStop()
    {
        // The boss walks for 1.4 s and the wait is 1.9 s, leaving 0.5 s before boss1 is swapped
        // for boss2.
        LeanTween.moveLocal(boss1, new Vector3(295, -208, 0), 1.4f);
        yield return new WaitForSeconds(1.9f);
        boss1.SetActive(false);
        boss2.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 0);
        yield return new WaitForSeconds(1f);

        if (openHead) //正解パターン
        {
            boss2.SetActive(false);
            box.SetActive(false);
            boss19.SetActive(true);
            foot.SetActive(true);
            AudioManager.instance.SoundSE("STAGE", 10);

            // openHead is only ever set together with outMan, so one of these two branches runs
            // whenever openHead is true.
            if (outMan == "buka")
            {
                footImg.sprite = buka30;
                yield return new WaitForSeconds(1f);
                uiManager.StageOut(1);
                AudioManager.instance.SoundSE("RESULT", 2);
                ResourcesManager.instance.PictureCollectionManager(22);
            }
            else if (outMan == "ota")
            {
                footImg.sprite = ota8;
                yield return new WaitForSeconds(1f);
                // The ota case is the only path in this stage that reaches Clear.
                StartCoroutine(BukaAway());
            }
        }
        else //不正解パターン
        {
            // Reached from TapMat, the only caller that leaves openHead false; mat2 is hidden and
            // picture 21 is recorded before StageOut.
            boss2.SetActive(false);
            mat2.SetActive(false);
            boss18.SetActive(true);
            AudioManager.instance.SoundSE("STAGE", 9);
            yield return new WaitForSeconds(1f);

            uiManager.StageOut(1);
            AudioManager.instance.SoundSE("RESULT", 2);
            ResourcesManager.instance.PictureCollectionManager(21);
        }
    }

    IEnumerator BukaAway()
    {
        // Puts the default foot sprite back, replacing the ota8 sprite that BossStop set just
        // before.
        footImg.sprite = footSprite;
        boss19.SetActive(false);
        buka31.SetActive(false);
        ota9.SetActive(true);
        buka2.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 1);
        yield return new WaitForSeconds(1.5f);
        AudioManager.instance.SoundSE("STAGE", 2);
        // The tween lasts 1 s and the following wait matches it, so Clear runs as buka2 reaches
        // (-562, 94).
        LeanTween.moveLocal(buka2, new Vector3(-562, 94, 0), 1f);
        yield return new WaitForSeconds(1f);
        Clear();
    }

    public void TapTools()
    {
        if (!toolsOpen)
        {
            tools3.sprite = tools4;
            ota7.SetActive(true);
            toolsOpen = true;
            AudioManager.instance.SoundSE("STAGE", 11);
        }
    }

    public void TapMat()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();

        AudioManager.instance.SoundSE("STAGE", 9);
        buka0.SetActive(false);
        mat1.SetActive(false);
        buka27.SetActive(true);
        mat2.SetActive(true);
        boss1.SetActive(true);
        StartCoroutine(BossStop());
    }

    public void TapHead()
    {
        // head is destroyed rather than hidden; setHead stays false until HeadToPoint sets it
        // back.
        Destroy(head);
        uiManager.OpenDialog(25);
        uiManager.NumberCheck(1);
        setHead = false;
        ResourcesManager.instance.ItemCollectionManager(13);
    }

    public void TapFoot()
    {
        // Once FootToPoint has placed the foot, setFoot is true and further taps leave it in
        // place.
        if (!setFoot)
        {
            foot.SetActive(false);
            uiManager.OpenDialog(26);
            uiManager.NumberCheck(2);
        }
    }

    public void TapOta()
    {
        Destroy(ota7);
        uiManager.OpenDialog(35);
        uiManager.NumberCheck(3);
    }

    public void HeadToPoint()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        AudioManager.instance.SoundSE("STAGE", 4);

        buka0.SetActive(false);
        foot.SetActive(false);
        buka29.SetActive(true);
        setHead = true;
        // BukaInBox runs 1 s later while blockPanel is still up, and it starts BossStop with
        // outMan set to "buka".
        Invoke(nameof(BukaInBox), 1f);
    }

    void BukaInBox()
    {
        AudioManager.instance.SoundSE("STAGE", 4);
        buka29.SetActive(false);
        box.SetActive(true);
        boss1.SetActive(true);
        openHead = true;
        outMan = "buka";
        StartCoroutine(BossStop());
    }

    public void FootToPoint()
    {
        foot.SetActive(true);
        foot.transform.localPosition = new Vector2(450, -100);
        // Setting setFoot here turns TapFoot into a no-op for the rest of the stage.
        setFoot = true;
        AudioManager.instance.SoundSE("STAGE", 4);
    }

    public void OtaToPoint()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        AudioManager.instance.SoundSE("STAGE", 4);

        foot.SetActive(false);
        box.SetActive(true);
        buka0.SetActive(false);
        buka31.SetActive(true);
        boss1.SetActive(true);
        // openHead and outMan are set before BossStop starts, so its branch check after about 2.9
        // s sees them.
        Destroy(item1);
        openHead = true;
        outMan = "ota";
        StartCoroutine(BossStop());
    }

    public bool BoolCheck(int itemNo) //どのアイテムが取られたか保持・返却
    {
        // Any number other than 2 returns setFoot, not only 3.
        if (itemNo == 2)
        { return setHead; }
        else //item3
        { return setFoot; }
    }
}
