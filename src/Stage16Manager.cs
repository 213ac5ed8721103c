/*
 * Scripts a toilet stage driven mainly by TapWindow, whose result depends on windowNo, setRope and
 * setTank. The first tap opens the window, shows point and sets windowNo to 2. A second tap with
 * windowNo still 2 ends the stage through OutFlow("drop"). RopeToEvent is accepted only while
 * windowNo is 2; it sets setRope and moves windowNo to 0, which opens the later branches. Without
 * setTank, the boss appears and OutFlow("boss") ends in StageOut; with setTank, ClearFlow knocks
 * and fades to Clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage16Manager : MonoBehaviour {
    #region - Definition -
    private GameObject prefabs = default;
    private GameObject blockPanel = default;
    private UIManager uiManager;

    public GameObject buka0;
    public GameObject buka2;
    public GameObject buka9;
    public GameObject buka19;
    public GameObject buka20;
    //---
    public GameObject boss13;
    public GameObject boss14;
    //---
    public GameObject rope1;
    public GameObject rope2;
    //---
    public GameObject tank1;
    public GameObject tank2;
    //---
    public GameObject knock;
    public Image toilet1_L;
    public Image toilet3;
    public Image window1;
    public Sprite toilet2;
    public Sprite toilet4;
    public Sprite window2;
    //---
    public GameObject point;
    //---
    public GameObject fadePanel;
    public RectTransform fadeRect;

    private bool setRope;
    private bool setTank;
    /// <summary>
    /// 1 before the window opens, 2 after, 0 once the rope is in place; the setRope branches in
    /// TapWindow are reached only at 0, because 1 and 2 are tested first.
    /// </summary>
    private int windowNo = 1;
    private int thisStageNo = 16;
    #endregion

    #region - Template method -
    private void Start() {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
    }
    #endregion

    #region - Public method -
    public void TapTank2() {
        Destroy(tank2);
        uiManager.OpenDialog(18);
        uiManager.NumberCheck(1);
    }
    public void TapRope1() {
        Destroy(rope1);
        uiManager.OpenDialog(20);
        uiManager.NumberCheck(3);
    }
    public void TapToilet3() {
        toilet3.sprite = toilet4;
        // Turning off raycastTarget stops this image receiving further taps, so the sprite swap
        // and sound happen once.
        toilet3.raycastTarget = false;
        AudioManager.instance.SoundSE("STAGE", 11);
    }
    public void TapWindow() {
        if(windowNo == 1) {
            window1.sprite = window2;
            point.SetActive(true);
            windowNo = 2;
            AudioManager.instance.SoundSE("STAGE", 5);
        }else if(windowNo == 2) {
            blockPanel.SetActive(true);
            uiManager.BtnsFalse();
            buka0.SetActive(false);
            buka9.SetActive(true);
            AudioManager.instance.SoundSE("STAGE", 10);
            StartCoroutine(OutFlow("drop"));
        }else if(setRope == true && setTank == false) {
            blockPanel.SetActive(true);
            uiManager.BtnsFalse();
            buka0.SetActive(false);
            buka19.SetActive(true);
            toilet1_L.sprite = toilet2;
            boss13.SetActive(true);
            AudioManager.instance.SoundSE("STAGE", 11);
            StartCoroutine(OutFlow("boss"));
        }else if(setRope == true && setTank == true) {
            blockPanel.SetActive(true);
            uiManager.BtnsFalse();
            buka0.SetActive(false);
            buka19.SetActive(true);
            StartCoroutine(ClearFlow());
        }
    }
    private IEnumerator ClearFlow() {
        // Seven knocks of 0.6 s each (0.4 s shown, 0.2 s hidden), 4.2 s in all; after the second
        // knock, at 1.2 s, FadeControl starts alongside, and its 3 s fade reaches Clear at 4.2 s,
        // as the knocks end.
        for(int i = 1; i <= 7; i++) {
            knock.SetActive(true);
            AudioManager.instance.SoundSE("STAGE", 21);
            yield return new WaitForSeconds(0.4f);
            knock.SetActive(false);
            yield return new WaitForSeconds(0.2f);
            if(i == 2) {
                buka19.SetActive(false);
                StartCoroutine(FadeControl());
            }
        }
    }
    private IEnumerator FadeControl() {
        fadePanel.SetActive(true);
        // Tweens fadeRect's alpha to 1 over 3 s; the panel is switched off right after the wait,
        // before Clear.
        LeanTween.alpha(fadeRect, 1f, 3f);
        yield return new WaitForSeconds(3f);
        fadePanel.SetActive(false);
        Clear();
    }
    private void Clear() {
        uiManager.StageClear(7);
        AudioManager.instance.SoundSE("RESULT", 3);
        ResourcesManager.instance.PictureCollectionManager(17);
        //---バトルビューのクリアステージ更新
        if(PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo) {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }
    /// <summary>
    /// The "drop" branch only waits 1 s; any other type plays the boss sequence, 2.5 s in total
    /// before StageOut(1).
    /// </summary>
    private IEnumerator OutFlow(string type) {
        if(type == "drop") {
            yield return new WaitForSeconds(1f);
            uiManager.StageOut(3);
            AudioManager.instance.SoundSE("RESULT", 4);
        }else {
            yield return new WaitForSeconds(1f);
            boss13.SetActive(false);
            boss14.SetActive(true);
            AudioManager.instance.SoundSE("STAGE", 3);
            yield return new WaitForSeconds(0.5f);
            buka19.SetActive(false);
            buka20.SetActive(true);
            yield return new WaitForSeconds(1f);
            uiManager.StageOut(1);
            AudioManager.instance.SoundSE("RESULT", 2);
        }
    }
    /// <summary>
    /// Only opens a dialog; setTank is set by TankToToilet, not here.
    /// </summary>
    public void TankToSuido() {
        uiManager.OpenDialog(19);
        uiManager.NumberCheck(2);
    }
    public void RopeToEvent() {
        if(windowNo == 2) {
            windowNo = 0;//---二回クリック防止
            rope2.SetActive(true);
            setRope = true;
            AudioManager.instance.SoundSE("STAGE", 19);
        }
    }
    public void TankToToilet() {
        tank1.SetActive(true);
        setTank = true;
        AudioManager.instance.SoundSE("STAGE", 4);
    }
    #endregion
}
