/*
 * Runs a stage where the kabu item must be pulled loose, collected and placed on the seesaw to
 * reach Clear. TapMans1 plays KabuPull, which frees kabu2, opens hole3 and then gives control back
 * by hiding blockPanel. TapKabu collects kabu2, and KabuToSeeasaw runs BukaJump, which moves
 * buka37 upward and walks the boss past before Clear. Tapping the seesaw or the hole instead runs
 * BossStop with a type string and ends in StageOut.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage21Manager : MonoBehaviour
{
    GameObject prefabs;
    GameObject blockPanel;
    UIManager uiManager;

    public GameObject buka0;
    public GameObject buka54;
    public GameObject buka34;
    public GameObject buka35;
    public GameObject buka36;
    public GameObject buka37;

    public GameObject boss1;
    public GameObject boss2;

    public GameObject mans1;
    public GameObject mans2;
    public GameObject mans3;

    public GameObject kabu1;
    public GameObject kabu2;

    public GameObject hole3;
    public GameObject hole4;

    public Image seesaw;
    public Sprite see_low;
    public Sprite see_high;

    int thisStageNo = 21;

    void Start()
    {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();

        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
    }

    void Clear()
    {
        uiManager.StageClear(10);
        AudioManager.instance.SoundSE("RESULT", 2);

        ResourcesManager.instance.PictureCollectionManager(26);

        // Only raises CLEAR: 20 becomes 21, but 30 stays 30.
        if (PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
        { PlayerPrefs.SetInt("CLEAR", thisStageNo); }
    }

    /// <summary>
    /// Any type other than "seesaw" takes the second branch; TapHole passes "hole".
    /// </summary>
    IEnumerator BossStop(string type)
    {
        boss1.SetActive(true);

        if (type == "seesaw")
        {
            // The seesaw case first sets both bosses to fixed positions; the other branch tweens
            // boss1 from wherever it is and shows boss2 at its own position.
            boss1.transform.localPosition = new Vector2(-1100, -169);
            LeanTween.moveLocal(boss1, new Vector3(-400, -169, 0), 1.4f);
            // A 1.4 s walk plus 0.5 s standing still before boss1 is replaced by boss2.
            yield return new WaitForSeconds(1.9f);
            boss1.SetActive(false);
            boss2.transform.localPosition = new Vector2(-400, -180);
            boss2.SetActive(true);
            AudioManager.instance.SoundSE("STAGE", 0);
            yield return new WaitForSeconds(0.5f);

            uiManager.StageOut(1);
            AudioManager.instance.SoundSE("RESULT", 2);
        }
        else //別候補
        {
            LeanTween.moveLocal(boss1, new Vector3(240, -198, 0), 1.4f);
            yield return new WaitForSeconds(1.9f);
            boss1.SetActive(false);
            boss2.SetActive(true);
            AudioManager.instance.SoundSE("STAGE", 0);
            yield return new WaitForSeconds(0.5f);

            uiManager.StageOut(1);
            AudioManager.instance.SoundSE("RESULT", 2);

        }

    }

    public void TapSeeasaw()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();

        AudioManager.instance.SoundSE("STAGE", 4);
        buka0.SetActive(false);
        buka34.SetActive(true);
        seesaw.sprite = see_low;
        StartCoroutine(BossStop("seesaw"));
    }

    public void TapMans1()
    {
        // Unlike the other handlers, this one does not call BtnsFalse, and KabuPull hides
        // blockPanel again when done, so the stage continues.
        blockPanel.SetActive(true);
        buka0.SetActive(false);
        buka54.SetActive(true);
        StartCoroutine(KabuPull());
    }

    IEnumerator KabuPull()
    {
        // Three toggles of 0.5 s each way, 3 s in all, before kabu2 comes loose.
        for (int i = 0; i < 3; i++)
        {
            mans1.SetActive(false);
            mans2.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            mans1.SetActive(true);
            mans2.SetActive(false);
            yield return new WaitForSeconds(0.5f);
        }

        mans1.SetActive(false);
        mans2.SetActive(true);
        kabu1.SetActive(false);
        kabu2.SetActive(true);
        hole3.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 24);
        // Both tweens take 0.5 s; the 1.5 s wait leaves 1 s with mans2 and kabu2 at rest before
        // mans3 replaces mans2.
        LeanTween.moveLocal(kabu2, new Vector3(480, -20, 0), 0.5f);
        LeanTween.moveLocal(mans2, new Vector3(250, 0, 0), 0.5f);

        yield return new WaitForSeconds(1.5f);
        mans2.SetActive(false);
        mans3.SetActive(true);
        buka0.SetActive(true);
        blockPanel.SetActive(false);
        AudioManager.instance.SoundSE("STAGE", 25);
    }

    public void TapKabu()
    {
        // kabu2 is only hidden, not destroyed, because BukaJump later reactivates and moves it.
        kabu2.SetActive(false);
        uiManager.OpenDialog(29);
        uiManager.NumberCheck(1);
        ResourcesManager.instance.ItemCollectionManager(16);
    }

    public void TapHole()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();

        AudioManager.instance.SoundSE("STAGE", 4);
        buka0.SetActive(false);
        hole4.SetActive(true);
        StartCoroutine(BossStop("hole"));
    }

    public void KabuToSeeasaw()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        AudioManager.instance.SoundSE("STAGE", 4);

        buka0.SetActive(false);
        buka35.SetActive(true);
        seesaw.sprite = see_low;
        StartCoroutine(BukaJump());
    }

    IEnumerator BukaJump()
    {
        yield return new WaitForSeconds(1f);
        buka35.SetActive(false);
        buka36.SetActive(true);
        // kabu2 is placed at (-249, 323) and tweened to (-534, 208) over 1 s; the seesaw flips
        // halfway through, after 0.5 s.
        kabu2.transform.localPosition = new Vector2(-249, 323);
        kabu2.SetActive(true);
        LeanTween.moveLocal(kabu2, new Vector3(-534, 208, 0), 1f);

        yield return new WaitForSeconds(0.5f);
        seesaw.sprite = see_high;
        buka36.SetActive(false);
        buka37.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 34);
        // The boss starts at x -910 and walks to 590 in 3 s, and the 3 s wait makes Clear run as
        // the walk ends; buka37 finishes its 0.5 s rise much earlier.
        boss1.transform.localPosition = new Vector2(-910, -198);
        boss1.SetActive(true);
        LeanTween.moveLocal(boss1, new Vector3(590, -198, 0), 3f);
        LeanTween.moveLocal(buka37, new Vector3(-312, 880, 0), 0.5f);
        yield return new WaitForSeconds(3f);
        Clear();
    }
}
