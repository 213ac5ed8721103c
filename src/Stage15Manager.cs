/*
 * Scripts a locker-room stage in which only PaperToPoint leads to Clear, while TapLocker_R,
 * TapPoint and TapPoint2 each end in StageOut. The left locker's state lives in lockerNo and
 * decides whether the paper is shown. getPaper records that TapPaper has taken and destroyed the
 * paper, so the locker stops touching it. The ending handlers switch on blockPanel and call
 * BtnsFalse first, then hand the timed part to a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage15Manager : MonoBehaviour {
    #region - Definition -
    private GameObject prefabs = default;
    private GameObject blockPanel = default;
    private UIManager uiManager;

    public GameObject buka0;
    public GameObject buka3;
    public GameObject buka4;
    public GameObject buka16;
    public GameObject buka17;
    public GameObject buka18;
    //---
    public GameObject boss1;
    public GameObject boss2;
    //---
    public GameObject paper;
    public GameObject garbage;
    public Image lockerImg;
    public Image locker4;
    public Sprite locker1;
    public Sprite locker2;

    private bool bukaAway;
    private bool getPaper;
    /// <summary>
    /// 1 pairs with sprite locker1 and 2 with locker2; only TapLocker_L changes it.
    /// </summary>
    private int lockerNo = 1;
    private int thisStageNo = 15;
    #endregion

    #region - Template method -
    private void Start() {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
    }
    #endregion

    #region - Private method -
    private void Clear() {
        uiManager.StageClear(6);
        AudioManager.instance.SoundSE("RESULT", 2);
        ResourcesManager.instance.PictureCollectionManager(16);
        //---バトルビューのクリアステージ更新
        if(PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo) {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }
    IEnumerator BossAway() {
        // Places boss1 off to the left at x = -1110 before the 3 s walk to x = 390; the extra 0.5
        // s of waiting lets it stand before Clear.
        boss1.transform.localPosition = new Vector2(-1110f, -81f);
        LeanTween.moveLocal(boss1, new Vector3(390f, -81f, 0f), 3f);
        yield return new WaitForSeconds(3.5f);
        Clear();
    }
    IEnumerator BossStop() {
        // The tween takes 1.4 s but the wait is 2.1 s, so boss1 rests at x = -410 for 0.7 s before
        // the image swaps to boss2; StageOut follows 1 s later.
        LeanTween.moveLocal(boss1, new Vector3(-410f, -81f, 0f), 1.4f);
        yield return new WaitForSeconds(2.1f);
        boss1.SetActive(false);
        boss2.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 0);
        yield return new WaitForSeconds(1f);
        uiManager.StageOut(1);
        AudioManager.instance.SoundSE("RESULT", 2);
    }
    #endregion

    #region - Public method -
    /// <summary>
    /// Left locker toggles between states 1 and 2. The paper shows when it opens only until it has
    /// been taken. It hides when the locker closes, unless it has been taken and destroyed.
    /// </summary>
    public void TapLocker_L() {
        if(lockerNo == 1) {
            lockerImg.sprite = locker2;
            lockerNo = 2;
            AudioManager.instance.SoundSE("STAGE", 11);
            if(getPaper == false) {
                paper.SetActive(true);
            }
        }else {
            lockerImg.sprite = locker1;
            lockerNo = 1;
            AudioManager.instance.SoundSE("STAGE", 11);
            if(getPaper == false && paper.activeSelf == true) {
                paper.SetActive(false);
            }
        }
    }
    public void TapLocker_R() {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        AudioManager.instance.SoundSE("STAGE", 11);
        locker4.sprite = locker2;
        garbage.SetActive(true);
        //---
        buka0.SetActive(false);
        buka16.SetActive(true);
        StartCoroutine(OutFlow());
    }
    public void TapPoint() {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        AudioManager.instance.SoundSE("STAGE", 4);
        buka0.SetActive(false);
        buka3.SetActive(true);
        boss1.SetActive(true);
        StartCoroutine(BossStop());
    }
    public void TapPoint2() {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        AudioManager.instance.SoundSE("STAGE", 4);
        buka0.SetActive(false);
        buka4.SetActive(true);
        boss1.SetActive(true);
        StartCoroutine(BossStop());
    }
    public void TapPaper() {
        // Destroy and setting getPaper happen in the same call, so any later TapLocker_L sees
        // getPaper true and leaves the destroyed paper alone.
        Destroy(paper);
        uiManager.OpenDialog(17);
        uiManager.NumberCheck(1);
        getPaper = true;
    }
    /// <summary>
    /// Takes 2 s in total from TapLocker_R to StageOut(3): 1 s before buka16 swaps to buka17, then
    /// 1 s after.
    /// </summary>
    private IEnumerator OutFlow() {
        yield return new WaitForSeconds(1f);
        buka16.SetActive(false);
        buka17.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 10);
        yield return new WaitForSeconds(1f);
        uiManager.StageOut(3);
        AudioManager.instance.SoundSE("RESULT", 4);
    }
    /// <summary>
    /// The only route to Clear in this stage; BossAway ends in Clear 3.5 s later.
    /// </summary>
    public void PaperToPoint() {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        AudioManager.instance.SoundSE("STAGE", 9);
        buka0.SetActive(false);
        buka18.SetActive(true);
        boss1.SetActive(true);
        StartCoroutine(BossAway());
    }
    #endregion
}
