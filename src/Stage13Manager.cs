/*
 * Scripts one puzzle stage: tap and drop handlers switch scene objects on and off, play sounds,
 * and end the stage through UIManager with StageOut or StageClear. HairToPoint raises usedHair.
 * Update then polls uiManager.MoveBackground each frame, and once it returns true, BossSetting
 * swaps the boss images and sets doorTapOK. TapDoor does nothing before that, so the clearing path
 * is HairToPoint, then the background move, then TapDoor. TapBucket1 and TapBoss both end in
 * StageOut after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage13Manager : MonoBehaviour {
    #region - Definition -
    private GameObject prefabs = default;
    private GameObject blockPanel = default;
    private UIManager uiManager;

    public GameObject buka0;
    public GameObject buka2;
    public GameObject buka7;
    //---
    public GameObject boss6;
    public GameObject boss7;
    public GameObject boss8;
    public GameObject otsu1;
    //---
    public GameObject hair;
    public GameObject bucket1;
    public GameObject bucket2;
    public Image door1;
    public Sprite door2;

    private bool usedHair;
    private bool doorTapOK;
    private int thisStageNo = 13;
    #endregion

    #region - Template method -
    private void Start() {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
    }
    private void Update() {
        // The flag is cleared in the same frame BossSetting runs, so one HairToPoint triggers
        // BossSetting once, however many frames MoveBackground takes to return true.
        if(usedHair == true) {
            if(uiManager.MoveBackground() == true) {
                BossSetting();
                usedHair = false;
            }
        }
    }
    #endregion

    #region - Private method -
    /// <summary>
    /// The 1.3 s wait outlasts the 0.8 s tween, so otsu1 has stood at (-630, 63) for half a second
    /// before StageOut is called.
    /// </summary>
    IEnumerator OtsuStop() {
        LeanTween.moveLocal(otsu1, new Vector3(-630f, 63f, 0f), 0.8f);
        yield return new WaitForSeconds(1.3f);
        uiManager.StageOut(6);
        AudioManager.instance.SoundSE("RESULT", 2);
    }
    private void BossSetting() {
        hair.SetActive(false);
        //---
        boss6.SetActive(false);
        boss8.SetActive(true);
        // Unlocks TapDoor; nothing else in this class sets the flag, so the door ignores taps
        // until the hair has gone through Update.
        doorTapOK = true;
    }
    #endregion

    #region - Public method -
    public void TapBucket1() {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        AudioManager.instance.SoundSE("STAGE", 31);
        bucket1.SetActive(false);
        bucket2.SetActive(true);
        buka0.SetActive(false);
        buka7.SetActive(true);
        otsu1.SetActive(true);
        StartCoroutine(OtsuStop());
    }
    public void TapHair() {
        hair.SetActive(false);
        uiManager.OpenDialog(13);
        uiManager.NumberCheck(1);
    }
    public void TapBoss() {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        AudioManager.instance.SoundSE("STAGE", 3);
        buka0.SetActive(false);
        buka7.SetActive(true);
        buka7.transform.localPosition = new Vector2(246f, 86f);
        //---
        boss6.SetActive(false);
        boss7.SetActive(true);
        // Invoke finds Out by this name string, so renaming Out needs this string changed too.
        Invoke("Out", 1f);
    }
    private void Out() {
        uiManager.StageOut(1);//---
        AudioManager.instance.SoundSE("RESULT", 2);
    }
    public void TapDoor() {
        if(doorTapOK == true) {
            blockPanel.SetActive(true);
            uiManager.BtnsFalse();
            AudioManager.instance.SoundSE("STAGE", 1);
            door1.sprite = door2;
            buka0.SetActive(false);
            buka2.SetActive(true);
            Invoke("Clear", 1.5f);
        }
    }
    private void Clear() {
        uiManager.StageClear(5);
        AudioManager.instance.SoundSE("RESULT", 2);
        ResourcesManager.instance.PictureCollectionManager(14);
        //---バトルビューのクリアステージ更新
        if(PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo) {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }
    public void HairToPoint() {
        hair.SetActive(true);
        hair.transform.localPosition = new Vector2(593f, 172f);
        usedHair = true;
        ResourcesManager.instance.ItemCollectionManager(8);
        AudioManager.instance.SoundSE("STAGE", 4);
    }
    #endregion
}
