/*
 * Runs stage 8. TapCable toggles cableNo between the cable1 and cable2 visuals, and TapModel2
 * removes model2 and reveals point2. TapPoint2 then branches on cableNo: with 1, the boss walks in
 * through BossStop("moved") and the stage ends with StageOut(1); with 2, BukaChange runs after 0.5
 * s and starts BossAway, which ends in Clear. TapPoint leads to BossStop("normal"). Each sequence
 * turns blockPanel on, and nothing in this class turns it off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class Stage8Manager : MonoBehaviour
{
    private GameObject prefabs;
    private GameObject blockPanel;
    private UIManager uiManager;
    public GameObject buka0;
    public GameObject buka2;
    public GameObject buka3;
    public GameObject buka10;
    public GameObject buka11;
    public GameObject boss1;
    public GameObject boss2;
    public GameObject cable1;
    public GameObject cable2;
    public GameObject model2;
    public GameObject point2;
    int cableNo = 1;
    int thisStageNo = 8;

    void Start()
    {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        // Transform.Find also finds BlockPanel while it is inactive.
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
    }

    void Clear()
    {
        // Unlocks picture 7 and raises the stored CLEAR value to 8 only if it is lower.
        uiManager.StageClear(1);
        AudioManager.instance.SoundSE("RESULT", 0);
        ResourcesManager.instance.PictureCollectionManager(7);
        if(PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
        {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }

    IEnumerator BossAway()
    {
        boss1.SetActive(true);
        // The 3 s wait below matches the tween length, so buka2 appears as boss1 arrives at x
        // 1200. Clear follows 5.5 s after the start.
        LeanTween.moveLocal(boss1, new Vector3(1200f, -200f, 0f), 3f);
        yield return new WaitForSeconds(3f);
        buka11.SetActive(false);
        buka2.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 1);
        yield return new WaitForSeconds(1.5f);
        AudioManager.instance.SoundSE("STAGE", 2);
        LeanTween.moveLocal(buka2, new Vector3(-378f, 72f, 0f), 1f);
        yield return new WaitForSeconds(1f);
        Clear();
    }

    /// <summary>
    /// Any type other than "normal" takes the second target. For "moved", TapPoint2 puts boss2 at x
    /// 330, the same point boss1 ends at, so the swap at the end does not jump.
    /// </summary>
    IEnumerator BossStop(string type)
    {
        if(type == "normal")
        {
            LeanTween.moveLocal(boss1, new Vector3(-300f, -200f, 0f), 1.6f);
        }
        else
        {
            LeanTween.moveLocal(boss1, new Vector3(330f, -200f, 0f), 1.6f);
        }
        // Waits 0.9 s longer than the 1.6 s tween before swapping boss1 for boss2.
        yield return new WaitForSeconds(2.5f);
        boss1.SetActive(false);
        boss2.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 0);
        yield return new WaitForSeconds(1f);
        uiManager.StageOut(1);
        AudioManager.instance.SoundSE("RESULT", 2);
    }

    public void TapPoint()  //ポイント
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        buka0.SetActive(false);
        buka10.SetActive(true);
        boss1.SetActive(true);
        StartCoroutine(BossStop("normal"));
        AudioManager.instance.SoundSE("STAGE", 4);
    }

    public void TapCable()  //配線
    {
        // Any cableNo other than 1 is handled like 2, so each tap flips between the two cable
        // objects.
        if(cableNo == 1)
        {
            cable1.SetActive(false);
            cable2.SetActive(true);
            cableNo = 2;
            AudioManager.instance.SoundSE("STAGE", 4);
        }
        else
        {
            cable2.SetActive(false);
            cable1.SetActive(true);
            cableNo = 1;
            AudioManager.instance.SoundSE("STAGE", 4);
        }
    }

    public void TapModel2() //コードをとる
    {
        // Destroying model2 keeps this handler from running twice; point2 is shown only from here
        // on.
        Destroy(model2);
        uiManager.OpenDialog(9);
        uiManager.NumberCheck(1);
        point2.SetActive(true);
        ResourcesManager.instance.ItemCollectionManager(5);
    }

    public void TapPoint2() //最後のポイント
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        AudioManager.instance.SoundSE("STAGE", 4);
        if(cableNo == 1)
        {
            buka0.SetActive(false);
            buka3.SetActive(true);
            boss1.SetActive(true);
            // Assigning a Vector2 to localPosition sets z to 0. These positions set up the "moved"
            // walk from x -470 to x 330.
            boss1.transform.localPosition = new Vector2(-470f, -200f);
            boss2.transform.localPosition = new Vector2(330f, -211f);
            StartCoroutine(BossStop("moved"));
        }
        else
        {
            buka0.SetActive(false);
            buka3.SetActive(true);
            // Invoke calls BukaChange by its string name after 0.5 s, so the name must not change.
            Invoke("BukaChange", 0.5f);
        }
    }

    void BukaChange()
    {
        buka3.SetActive(false);
        buka11.SetActive(true);
        boss1.SetActive(true);
        // Resets boss1's starting point to x -300 before BossAway tweens it to x 1200.
        boss1.transform.localPosition = new Vector2(-300f, -200f);
        StartCoroutine(BossAway());
        AudioManager.instance.SoundSE("STAGE", 16);
    }
}
