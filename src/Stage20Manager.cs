/*
 * Runs a stage with three endings, chosen by which handler the player triggers. Collecting colors
 * and chalk and placing both at the point sets usedColors and usedChalk. TapPoint acts only when
 * both flags are true and leads through BossAway to Clear. ChalkToWall runs GoriStop and
 * TapOtaPoint runs OtaStack, and both end in StageOut with different arguments. Each ending
 * handler shows blockPanel and disables the buttons first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stage20Manager : MonoBehaviour
{
    GameObject prefabs;
    GameObject blockPanel;
    UIManager uiManager;

    public GameObject buka0;
    public GameObject buka7;
    public GameObject buka32;
    public GameObject buka33;
    public GameObject buka53;

    public GameObject ota10;
    public GameObject ota11;
    public GameObject ota12;
    public GameObject ota13;

    public GameObject gori1;
    public GameObject boss1;

    public GameObject colors1;
    public GameObject chalk;
    public GameObject colors2;
    public GameObject line2;

    public GameObject step;

    /// <summary>
    /// Set by ChalkToPoint and usedColors by ColorsToPoint; TapPoint needs both.
    /// </summary>
    bool usedChalk;
    bool usedColors;

    int thisStageNo = 20;

    void Start()
    {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();

        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
    }

    void Clear()
    {
        uiManager.StageClear(9);
        AudioManager.instance.SoundSE("RESULT", 5);

        ResourcesManager.instance.PictureCollectionManager(25);

        // Only raises CLEAR, so a player who already cleared a later stage keeps that value.
        if (PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
        { PlayerPrefs.SetInt("CLEAR", thisStageNo); }
    }

    IEnumerator GoriStop()
    {
        LeanTween.moveLocal(gori1, new Vector3(42, 198, 0), 0.8f);
        AudioManager.instance.SoundSE("STAGE", 3);
        // Waits 0.5 s beyond the 0.8 s tween before the failure screen.
        yield return new WaitForSeconds(1.3f);
        uiManager.StageOut(8);
        AudioManager.instance.SoundSE("RESULT", 2);
    }

    IEnumerator BossAway()
    {
        LeanTween.moveLocal(boss1, new Vector3(400, -135, 0), 3f);
        // The wait is 1 s longer than the 3 s walk, so Clear comes after the boss has stopped.
        yield return new WaitForSeconds(4f);
        Clear();
    }

    public void TapOtaPoint()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        buka0.SetActive(false);
        ota10.SetActive(false);
        buka32.SetActive(true);
        ota11.SetActive(true);
        StartCoroutine(OtaStack());
    }

    IEnumerator OtaStack()
    {
        // i runs 1, 2, 3, giving three shakes of 0.8 s each, 2.4 s in all; each shake moves step
        // and buka32 8 units left and ota11 26 units right and then undoes it, so all three end
        // where they started.
        for (int i = 1; i < 4; i++) //終盤ギミック 前後ろ移動
        {
            step.transform.localPosition -= new Vector3(8, 0, 0);
            buka32.transform.localPosition -= new Vector3(8, 0, 0);
            ota11.transform.localPosition += new Vector3(26, 0);
            yield return new WaitForSeconds(0.4f);
            step.transform.localPosition += new Vector3(8, 0, 0);
            buka32.transform.localPosition += new Vector3(8, 0, 0);
            ota11.transform.localPosition -= new Vector3(26, 0);
            yield return new WaitForSeconds(0.4f);
        }

        ota11.SetActive(false);
        ota12.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 10);
        yield return new WaitForSeconds(1f);

        ota12.SetActive(false);
        buka32.SetActive(false);
        ota13.SetActive(true);
        buka7.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 3);
        yield return new WaitForSeconds(1f);

        // Unlike GoriStop, this ending records picture 24 and passes 1 rather than 2 to the result
        // sound.
        uiManager.StageOut(9);
        AudioManager.instance.SoundSE("RESULT", 1);
        ResourcesManager.instance.PictureCollectionManager(24);
    }

    public void TapColors()
    {
        // colors1 is destroyed rather than hidden, so it is gone from the scene for the rest of
        // the stage.
        Destroy(colors1);
        uiManager.OpenDialog(27);
        uiManager.NumberCheck(1);
        ResourcesManager.instance.ItemCollectionManager(14);
    }

    public void TapChalk()
    {
        Destroy(chalk);
        uiManager.OpenDialog(28);
        uiManager.NumberCheck(2);
        ResourcesManager.instance.ItemCollectionManager(15);
    }

    public void TapPoint()
    {
        // Does nothing until both items are placed, in either order.
        if (usedChalk && usedColors)
        {
            blockPanel.SetActive(true);
            uiManager.BtnsFalse();

            AudioManager.instance.SoundSE("STAGE", 10);
            buka0.SetActive(false);
            buka53.SetActive(true);
            boss1.SetActive(true);
            StartCoroutine(BossAway());
        }
    }

    public void ColorsToPoint()
    {
        colors2.SetActive(true);
        usedColors = true;
        AudioManager.instance.SoundSE("STAGE", 18);
    }

    public void ChalkToPoint()
    {
        line2.SetActive(true);
        usedChalk = true;
        AudioManager.instance.SoundSE("STAGE", 7);
    }

    public void ChalkToWall()
    {
        // This path never sets usedChalk; it goes straight to GoriStop and StageOut.
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        buka0.SetActive(false);
        buka33.SetActive(true);
        gori1.SetActive(true);
        StartCoroutine(GoriStop());
    }
}
