/*
 * Scripts a chemistry stage in which the flask must be placed and then filled twice to reach
 * Clear. FlaskToDesk sets setFlask, moves flask1 to the desk and retags it "drop2", after which
 * TapFlask no longer picks it up. Each ChemiToFlask starts ChemiToFlask_2. With setFlask true, the
 * first fill swaps flask1 for flask2 and raises usedChemi to 1, and the next fill starts the smoke
 * and BossAway, which ends in Clear. ChemiToBeaker is the failing route, ending in StageOut(7).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage17Manager : MonoBehaviour {
    #region - Definition -
    private GameObject prefabs = default;
    private GameObject blockPanel = default;
    private UIManager uiManager;

    public GameObject buka0;
    public GameObject buka2;
    public GameObject buka24;
    public GameObject buka25;
    public GameObject boss1;
    public Image ota5;
    public Sprite ota6;
    public GameObject beaker;
    public GameObject chemi1;
    public GameObject chemi2;
    public GameObject flask1;
    public GameObject flask2;
    public GameObject smoke1_1;
    public GameObject smoke1_2;
    public GameObject smoke1_3;
    public GameObject smoke1_4;
    public GameObject smoke1_5;
    public GameObject smoke1_6;
    public GameObject smoke1_7;
    public GameObject smoke1_8;
    public GameObject smoke1_9;
    public GameObject smoke1_10;
    public GameObject smoke1_11;
    public GameObject smoke1_12;
    public GameObject smoke1_13;

    private bool setFlask;
    /// <summary>
    /// ChemiToFlask_2 only tests this for 0 against anything else, so every fill after the first
    /// takes the smoke branch.
    /// </summary>
    private int usedChemi;
    private int thisStageNo = 17;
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
        uiManager.StageClear(8);
        AudioManager.instance.SoundSE("RESULT", 5);
        ResourcesManager.instance.PictureCollectionManager(19);
        //---バトルビューのクリアステージ更新
        if(PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo) {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }
    private IEnumerator BossAway() {
        // The 3 s tween runs alongside Mokumoku, which needs 3 s for its ten further puffs, so the
        // boss leaves as the smoke fills; Clear comes 5.5 s after this coroutine starts.
        LeanTween.moveLocal(boss1, new Vector3(1000f, -185f, 0f), 3f);
        yield return new WaitForSeconds(3f);
        buka24.SetActive(false);
        buka2.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 1);
        yield return new WaitForSeconds(1.5f);
        AudioManager.instance.SoundSE("STAGE", 2);
        LeanTween.moveLocal(buka2, new Vector3(-396f, -140f, 0f), 1f);
        yield return new WaitForSeconds(1f);
        Clear();
    }
    #endregion

    #region - Public method -
    public void TapChamical1() {
        Destroy(chemi1);
        uiManager.OpenDialog(21);
        uiManager.NumberCheck(1);
    }
    public void TapChamical2() {
        Destroy(chemi2);
        uiManager.OpenDialog(22);
        uiManager.NumberCheck(2);
    }
    public void TapFlask() {
        // After FlaskToDesk the flask stays active on the desk and taps on it are ignored.
        if(setFlask == false) {
            flask1.SetActive(false);
            uiManager.OpenDialog(23);
            uiManager.NumberCheck(3);
            ResourcesManager.instance.ItemCollectionManager(11);
        }
    }
    public void FlaskToDesk() {
        flask1.SetActive(true);
        flask1.transform.localPosition = new Vector2(630f, -10f);
        setFlask = true;
        flask1.tag = "drop2";
        AudioManager.instance.SoundSE("STAGE", 4);
    }
    public void ChemiToBeaker() {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        // Ends the stage with no check of setFlask or usedChemi: OutFlow waits 0.5 s, swaps ota5
        // to ota6, and 1 s later calls StageOut(7).
        AudioManager.instance.SoundSE("STAGE", 29);
        buka0.SetActive(false);
        beaker.SetActive(false);
        buka25.SetActive(true);
        StartCoroutine(OutFlow());
    }
    private IEnumerator OutFlow() {
        yield return new WaitForSeconds(0.5f);
        ota5.sprite = ota6;
        AudioManager.instance.SoundSE("STAGE", 3);
        yield return new WaitForSeconds(1f);
        uiManager.StageOut(7);
        AudioManager.instance.SoundSE("RESULT", 6);
        // This ending calls PictureCollectionManager with 18, while Clear passes 19.
        ResourcesManager.instance.PictureCollectionManager(18);
    }
    public void ChemiToFlask() {
        buka0.SetActive(false);
        buka24.SetActive(true);
        StartCoroutine(ChemiToFlask_2());
        AudioManager.instance.SoundSE("STAGE", 29);
    }
    private IEnumerator ChemiToFlask_2() {
        if(setFlask == true) {
            if(usedChemi == 0) {
                // The first fill locks input for 1 s, replaces flask1 with flask2 and restores
                // buka0, then releases blockPanel without BtnsFalse, so play continues.
                blockPanel.SetActive(true);
                flask1.SetActive(false);
                yield return new WaitForSeconds(1f);
                flask2.SetActive(true);
                buka24.SetActive(false);
                buka0.SetActive(true);
                usedChemi++;
                blockPanel.SetActive(false);
            }else {
                // This branch ends the stage, so it also calls BtnsFalse: flask2 vanishes, and
                // after 1 s three puffs 0.3 s apart come before boss1 and the parallel Mokumoku
                // and BossAway.
                blockPanel.SetActive(true);
                uiManager.BtnsFalse();
                flask2.SetActive(false);
                yield return new WaitForSeconds(1f);
                smoke1_1.SetActive(true);
                AudioManager.instance.SoundSE("STAGE", 22);
                yield return new WaitForSeconds(0.3f);
                smoke1_2.SetActive(true);
                yield return new WaitForSeconds(0.3f);
                smoke1_3.SetActive(true);
                boss1.SetActive(true);
                StartCoroutine(Mokumoku());
                StartCoroutine(BossAway());
            }
        }
    }
    /// <summary>
    /// Continues the smoke from smoke1_4 to smoke1_13, one object every 0.3 s, 3 s in all.
    /// </summary>
    private IEnumerator Mokumoku() {
        yield return new WaitForSeconds(0.3f);
        smoke1_4.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        smoke1_5.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        smoke1_6.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        smoke1_7.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        smoke1_8.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        smoke1_9.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        smoke1_10.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        smoke1_11.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        smoke1_12.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        smoke1_13.SetActive(true);
    }
    #endregion
}
