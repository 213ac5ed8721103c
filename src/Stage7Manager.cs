/*
 * Runs one stage as a chain of taps on the hose, the tap and the bench, each of which swaps which
 * character GameObjects are active and may start a timed coroutine. hoseNo (1 or 2) and waterShot,
 * set by TapEventPoint and TapSuido, decide the result. Turning the tap with hoseNo 1 starts
 * OutFlow, which ends in uiManager.StageOut(4). Tapping the bench starts BossStop, which ends in
 * Clear if waterShot is true when it checks and in StageOut(1) otherwise. Start must run before
 * any tap handler, because the handlers use uiManager and blockPanel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class Stage7Manager : MonoBehaviour
{
    private GameObject prefabs;
    private GameObject blockPanel;
    private UIManager uiManager;
    public GameObject buka0;
    public GameObject buka2;
    public GameObject buka4;
    public GameObject buka6;
    public GameObject buka7;
    public GameObject boss1;
    public GameObject boss2;
    public GameObject boss4;
    public GameObject yanA3;
    public GameObject yanA4;
    public Image hose;
    public Sprite hose1;
    public Sprite hose2;
    public GameObject water1;
    public GameObject water2;
    /// <summary>
    /// Only 1 and 2 are ever assigned, and TapEventPoint changes this value together with the hose
    /// sprite so the two stay matched.
    /// </summary>
    int hoseNo = 1;
    /// <summary>
    /// Set and cleared by TapSuido while hoseNo is 2; while true, TapEventPoint ignores taps.
    /// </summary>
    bool waterShot = false;
    int thisStageNo = 7;

    void Start()
    {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        // Transform.Find is used because it also finds an inactive child, which GameObject.Find
        // would not.
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
    }

    void Clear()
    {
        uiManager.StageClear(2);
        AudioManager.instance.SoundSE("RESULT", 1);
        // Progress only goes up: a stored CLEAR of 5 becomes 7, but a stored 9 stays 9.
        if(PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
        {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }

    IEnumerator BossStop()
    {
        boss1.SetActive(true);
        LeanTween.moveLocal(boss1, new Vector3(150f, -13f, 0f), 1.4f);
        // The wait is 0.5 s longer than the 1.4 s tween, and waterShot is read after it, not at
        // the moment the bench was tapped.
        yield return new WaitForSeconds(1.9f);
        if(waterShot == true)
        {
            water2.SetActive(false);
            boss1.SetActive(false);
            boss4.SetActive(true);
            AudioManager.instance.SoundSE("STAGE", 14);
            yield return new WaitForSeconds(0.5f);
            buka4.SetActive(false);
            buka2.SetActive(true);
            AudioManager.instance.SoundSE("STAGE", 1);
            yield return new WaitForSeconds(1.5f);
            AudioManager.instance.SoundSE("STAGE", 2);
            LeanTween.moveLocal(buka2, new Vector3(-570f, 40f, 0f), 1f);
            yield return new WaitForSeconds(1f);
            Clear();
        }
        else
        {
            boss1.SetActive(false);
            boss2.SetActive(true);
            AudioManager.instance.SoundSE("STAGE", 0);
            yield return new WaitForSeconds(1f);
            uiManager.StageOut(1);
            AudioManager.instance.SoundSE("RESULT", 2);
        }   
    }

    /// <summary>
    /// While waterShot is true the hose cannot be turned; each accepted tap swaps sprite and hoseNo
    /// in one step.
    /// </summary>
    public void TapEventPoint()    //クリックしたらホースの向きが変わる
    {
        if(waterShot == false)
        {
            AudioManager.instance.SoundSE("STAGE", 4);
            if(hoseNo == 1)
            {
                hose.sprite = hose2;
                hoseNo = 2;
            }
            else if(hoseNo == 2)
            {
                hose.sprite = hose1;
                hoseNo = 1;
            }
        }
    }

    /// <summary>
    /// With hoseNo 1 the stage runs on to OutFlow; with hoseNo 2 each call toggles water2 and
    /// waterShot, and BukaMove undoes the character swap and releases blockPanel 1.5 s later.
    /// Turning the water off plays no sound.
    /// </summary>
    public void TapSuido()  //水道
    {
        buka0.SetActive(false);
        buka6.SetActive(true);
        blockPanel.SetActive(true);
        if(hoseNo == 1)
        {
            uiManager.BtnsFalse();
            water1.SetActive(true);
            StartCoroutine(OutFlow());
            AudioManager.instance.SoundSE("STAGE", 15);
        }
        else if(hoseNo == 2 && waterShot == false)
        {
            water2.SetActive(true);
            waterShot = true;
            // Invoke finds the method by its string name, so renaming BukaMove would silently stop
            // this call.
            Invoke("BukaMove", 1.5f);
            AudioManager.instance.SoundSE("STAGE", 15);
        }
        else if(hoseNo == 2 && waterShot == true)
        {
            water2.SetActive(false);
            waterShot = false;
            Invoke("BukaMove", 1.5f);
        }
    }

    void BukaMove() //水道をいじる前に戻る
    {
        // The only place in this class that turns blockPanel off again.
        blockPanel.SetActive(false);
        buka6.SetActive(false);
        buka0.SetActive(true);
    }

    IEnumerator OutFlow()   //流す
    {
        // blockPanel stays active from TapSuido onward, so no other tap gets through during this
        // 3.5 s sequence.
        yield return new WaitForSeconds(2f);
        water1.SetActive(false);
        buka6.SetActive(false);
        yanA3.SetActive(false);
        buka7.SetActive(true);
        yanA4.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 3);
        yield return new WaitForSeconds(1.5f);
        uiManager.StageOut(4);
        AudioManager.instance.SoundSE("RESULT", 3);
        // Unlocks picture 6 on this path, after the StageOut call.
        ResourcesManager.instance.PictureCollectionManager(6);
    }

    /// <summary>
    /// buka4 replaces buka0 here; BossStop's water branch later swaps buka4 for buka2.
    /// </summary>
    public void TapBench()  //ベンチ
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        buka0.SetActive(false);
        buka4.SetActive(true);
        boss1.SetActive(true);
        StartCoroutine(BossStop());
        AudioManager.instance.SoundSE("STAGE", 4);
    }
}
