/*
 * Scripts a stage where the boss's run ends one of three ways, depending on what the player placed
 * beforehand. HurdleToPoint and BananaToPoint record placements in setHurdle, setBanana_L and
 * setBanana_R. BentoToYan must run before a banana can be placed, since BentoToYan_2 is what shows
 * banana2 and point2. TapStand reads the flags. With nothing placed, the boss stops and
 * OutFlow("none") ends the stage. With setHurdle or setBanana_L set, BossRunJump leads to
 * OutFlow("hurdle"). Only setBanana_R alone lets BossStack play out and call Clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stage14Manager : MonoBehaviour {
    #region - Definition -
    private GameObject prefabs = default;
    private GameObject blockPanel = default;
    private UIManager uiManager;

    public GameObject buka0;
    public GameObject buka2;
    public GameObject buka15;
    //---
    public GameObject boss1;
    public GameObject boss2;
    public GameObject boss9;
    public GameObject boss10;
    public GameObject boss11;
    public GameObject boss12;
    public GameObject boss15;
    //---
    public GameObject ota2;
    public GameObject ota4;
    public GameObject yanA3;
    public GameObject yanA11;
    public GameObject yanA12;
    //---
    public GameObject bento1;
    public GameObject banana2;
    //---
    public GameObject hurdle_1;
    public GameObject hurdle_2;
    public GameObject point1;
    public GameObject point2;

    private bool setHurdle;
    private bool setBanana_L;
    private bool setBanana_R;
    private int thisStageNo = 14;
    #endregion

    #region - Template method -
    private void Start() {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
    }
    #endregion

    #region - Private method -
    /// <summary>
    /// Waits exactly the 1.32 s of the tween so boss1 is at (500, -120) when OutFlow begins;
    /// OutFlow then adds its own 1 s before swapping to boss2.
    /// </summary>
    IEnumerator BossStop() {
        LeanTween.moveLocal(boss1, new Vector3(500f, -120f, 0f), 1.32f);
        yield return new WaitForSeconds(1.32f);
        StartCoroutine(OutFlow("none"));
    }
    private void Clear() {
        uiManager.StageClear(2);
        AudioManager.instance.SoundSE("RESULT", 1);
        ResourcesManager.instance.PictureCollectionManager(15);
        //---バトルビューのクリアステージ更新
        if(PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo) {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }
    private IEnumerator BossRunJump() {
        LeanTween.moveLocal(boss9, new Vector3(140f, -120f, 0f), 0.6f);
        yield return new WaitForSeconds(0.6f);
        boss9.SetActive(false);
        boss10.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 1);
        // BossStack runs only when neither setHurdle nor setBanana_L is set, which for a call from
        // TapStand means setBanana_R is the flag that is set.
        if(setHurdle == true || setBanana_L == true) {
            StartCoroutine(OutFlow("hurdle"));
        }else {
            StartCoroutine(BossStack());
        }
    }
    /// <summary>
    /// Timed run from boss10 to Clear: 0.5 + 1 + 0.5 + 1.5 + 1 = 4.5 s after BossRunJump hands
    /// over, with buka2 tweened to (-472, 41) during the last second.
    /// </summary>
    private IEnumerator BossStack() {
        yield return new WaitForSeconds(0.5f);
        boss10.SetActive(false);
        banana2.SetActive(false);
        boss11.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 10);
        yield return new WaitForSeconds(1f);
        boss11.SetActive(false);
        boss12.SetActive(true);
        AudioManager.instance.SoundSE("RESULT", 2);
        yield return new WaitForSeconds(0.5f);
        buka15.SetActive(false);
        buka2.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 1);
        yield return new WaitForSeconds(1.5f);
        AudioManager.instance.SoundSE("STAGE", 2);
        LeanTween.moveLocal(buka2, new Vector3(-472f, 41f, 0f), 1f);
        yield return new WaitForSeconds(1f);
        Clear();
    }
    /// <summary>
    /// Both branches wait 1 s, swap one boss image for another with a sound, wait 1 s more and call
    /// StageOut(1); any type other than "hurdle" takes the boss1/boss2 branch.
    /// </summary>
    private IEnumerator OutFlow(string type) {
        yield return new WaitForSeconds(1f);
        if(type == "hurdle") {
            boss10.SetActive(false);
            boss15.SetActive(true);
            AudioManager.instance.SoundSE("STAGE", 3);
            yield return new WaitForSeconds(1f);
            uiManager.StageOut(1);
            AudioManager.instance.SoundSE("RESULT", 2);
        }else {
            boss1.SetActive(false);
            boss2.SetActive(true);
            AudioManager.instance.SoundSE("STAGE", 0);
            yield return new WaitForSeconds(1f);
            uiManager.StageOut(1);
            AudioManager.instance.SoundSE("RESULT", 2);
        }
    }
    #endregion

    #region - Public method -
    /// <summary>
    /// Destroys hurdle_2 and point1 but only hides hurdle_1, because HurdleToPoint later
    /// reactivates hurdle_1 at the drop point.
    /// </summary>
    public void TapHurdles() {
        hurdle_1.SetActive(false);
        Destroy(hurdle_2);
        Destroy(point1);
        uiManager.OpenDialog(14);
        uiManager.NumberCheck(1);
        ResourcesManager.instance.ItemCollectionManager(9);
    }
    public void TapBento() {
        Destroy(bento1);
        uiManager.OpenDialog(15);
        uiManager.NumberCheck(2);
    }
    public void TapBanana() {
        banana2.SetActive(false);
        Destroy(point2);
        uiManager.OpenDialog(16);
        uiManager.NumberCheck(3);
        ResourcesManager.instance.ItemCollectionManager(10);
    }
    public void TapStand() {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        //---
        buka0.SetActive(false);
        buka15.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 30);//---音
        if(setBanana_R == true) {
            boss9.SetActive(true);
            StartCoroutine(BossRunJump());
        }else if(setHurdle == true || setBanana_L == true) {
            boss9.SetActive(true);
            StartCoroutine(BossRunJump());
        }else {
            boss1.SetActive(true);
            StartCoroutine(BossStop());
        }
    }
    public void BentoToYan() {
        blockPanel.SetActive(true);
        yanA3.SetActive(false);
        yanA11.SetActive(true);
        // blockPanel stays on for the 1.5 s until BentoToYan_2 switches it off, blocking input
        // during the swap.
        Invoke("BentoToYan_2", 1.5f);
        AudioManager.instance.SoundSE("STAGE", 1);
    }
    private void BentoToYan_2() {
        yanA11.SetActive(false);
        yanA12.SetActive(true);
        banana2.SetActive(true);
        point2.SetActive(true);
        ota2.SetActive(false);
        ota4.SetActive(true);
        blockPanel.SetActive(false);
        AudioManager.instance.SoundSE("STAGE", 4);
    }
    public void HurdleToPoint() {
        hurdle_1.SetActive(true);
        hurdle_1.transform.localPosition = new Vector2(280f, -150f);
        setHurdle = true;
        AudioManager.instance.SoundSE("STAGE", 4);
    }
    /// <summary>
    /// Exposes setBanana_L to other scripts; nothing in this class calls it.
    /// </summary>
    public bool CheckSetBanana_L() {
        return setBanana_L;
    }
    public void BananaToPoint() {
        banana2.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 4);
        // A hurdle already in place sends the banana to the right spot (500, -220) and clears
        // setHurdle, so TapStand then takes the setBanana_R route; otherwise the banana lands left
        // at (312, -220).
        if(setHurdle == true) {
            banana2.transform.localPosition = new Vector2(500f, -220f);
            setBanana_R = true;
            setHurdle = false;
        }else {
            banana2.transform.localPosition = new Vector2(312f, -220f);
            setBanana_L = true;
        }
    }
    #endregion
}
