/*
 * Runs the first stage. On a first play, a navi pointer bobs at one spot until
 * uiManager.MoveBackground returns true, then bobs at a second spot until the statue is tapped.
 * Update sets navi1 and TapStatue sets navi2, and each looping coroutine reads its own flag.
 * TapStatue blocks input and chains BukaHide, then BossAway, which ends in Clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stage1Manager : MonoBehaviour
{
    GameObject prefabs;
    GameObject blockPanel;
    StageNoManager stageNoManager;
    UIManager uiManager;

    public GameObject buka0;
    public GameObject buka2;
    public GameObject buka3;
    public GameObject boss1;
    public GameObject navi;

    bool navi1;
    bool navi2;

    int thisStageNo = 1;

    void Start()
    {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();

        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;

        // Navigation runs only while the saved CLEAR value is below 1, that is, before this stage
        // has been cleared.
        if (PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
        {
            navi.SetActive(true);
            StartCoroutine(Navigation1());
        }
    }

    private void Update()
    {
        if (!navi1) //ナビゲーション停止
        {
            // Polled every frame until it first returns true; navi1 then stays true, which also
            // stops the polling.
            if (uiManager.MoveBackground()) { navi1 = true; }
        }
    }

    void Clear()
    {
        uiManager.StageClear(1);
        AudioManager.instance.SoundSE("RESULT", 0);

        if (PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
        { PlayerPrefs.SetInt("CLEAR", thisStageNo); }
    }

    IEnumerator Navigation1()
    {
        // The flag is checked once per 0.8 s cycle, so the pointer can keep moving for up to 0.8 s
        // after navi1 is set.
        while (!navi1)
        {
            LeanTween.moveLocal(navi, new Vector3(-176, -327, 0f), 0.3f);
            yield return new WaitForSeconds(0.4f);
            LeanTween.moveLocal(navi, new Vector3(-156, -315, 0f), 0.3f);
            yield return new WaitForSeconds(0.4f);
        }

        // Jumps straight to the second spot, which is also the resting point of the Navigation2
        // bob.
        navi.transform.localPosition = new Vector2(214, 80);
        StartCoroutine(Navigation2());
    }

    IEnumerator Navigation2()
    {
        while (!navi2)
        {
            LeanTween.moveLocal(navi, new Vector3(236, 92, 0f), 0.3f);
            yield return new WaitForSeconds(0.4f);
            LeanTween.moveLocal(navi, new Vector3(214, 80, 0f), 0.3f);
            yield return new WaitForSeconds(0.4f);
        }

        // If navi2 was already set during the first loop, Navigation2 skips its loop and navi is
        // destroyed at once.
        Destroy(navi);
    }

    /// <summary>
    /// Clear runs about 5.5 s after this starts: a 3 s walk, a 1.5 s pause and a 1 s move.
    /// </summary>
    IEnumerator BossAway()
    {
        boss1.SetActive(true);
        LeanTween.moveLocal(boss1, new Vector3(1200, -29, 0), 3f);
        yield return new WaitForSeconds(3f);

        buka3.SetActive(false);
        buka2.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 1);
        yield return new WaitForSeconds(1.5f);

        AudioManager.instance.SoundSE("STAGE", 2);
        LeanTween.moveLocal(buka2, new Vector3(-437, 198, 0), 1f);
        yield return new WaitForSeconds(1f);
        Clear();
    }

    public void TapStatue()
    {
        navi2 = true;
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();

        buka0.SetActive(false);
        buka3.SetActive(true);
        StartCoroutine(BukaHide());
        AudioManager.instance.SoundSE("STAGE", 4);
    }

    IEnumerator BukaHide()
    {
        yield return new WaitForSeconds(1f);
        LeanTween.moveLocal(buka3, new Vector3(358, 207, 0), 1f);
        yield return new WaitForSeconds(1f);
        StartCoroutine(BossAway());
    }
}
