/*
 * Runs the first of three chained scenes, which load Stage24a, then Stage24b, then Stage24c. Start
 * chooses the BGM unless audio is paused, sets localized loading text, shows the load panel for
 * 2.5 s, and then StageAwake brings bossB2 in and swaps it for bossB0. Tap handlers collect the
 * board and toggle the lockers. Two handlers end the scene: TapDaisya leads through GoriStop to
 * StageOut, and BoardToDaisha leads through GoriAway to a fade and the load of Stage24b.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Stage24aManager : MonoBehaviour
{
    GameObject prefabs;
    GameObject blockPanel;
    UIManager uiManager;
    bool open_R, open_L;

    public GameObject sceneLoadPanel_24a;
    public Text loadText;
    public GameObject fadePanel;
    public RectTransform fadeRect;
    public GameObject bossB0, bossB2, bossB3;
    public GameObject gori1, gori5;
    public GameObject board2, board3;
    public Image locker_R, locker_L;
    public Sprite locker1, locker2;

    void Start()
    {
        if (AudioManager.pause == false)
        {
            AudioManager.instance.ChangeBGM("st24");
        }
        
        int languageNo = ResourcesManager.instance.languageNo;
        // The text array is indexed directly by languageNo, so the number must be within its
        // bounds. Numbers 2 and 3 switch to zhFont, 4 switches to koFont, and any other number
        // keeps the existing font.
        loadText.text = ResourcesManager.instance.stage24aText[languageNo];
        if (languageNo == 2 || languageNo == 3)
        {
            loadText.font = ResourcesManager.instance.zhFont;
        }
        else if (languageNo == 4)
        {
            loadText.font = ResourcesManager.instance.koFont;
        }
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
        sceneLoadPanel_24a.SetActive(true);
        Invoke("LoadFinish", 2.5f);
        AudioManager.instance.SoundSE("SYSTEM", 2);
    }
    void LoadFinish()
    {
        sceneLoadPanel_24a.SetActive(false);
        StartCoroutine(StageAwake());
    }
    IEnumerator FadeControl()
    {
        fadePanel.SetActive(true);
        // The 2 s wait matches the tween length, so the scene changes only once the panel is fully
        // opaque.
        LeanTween.alpha(fadeRect, 1f, 2f);
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("Stage24b");
    }

    IEnumerator StageAwake()
    {
        // The panel is on for the whole 2.5 s entrance and turns off only after bossB0 is shown.
        blockPanel.SetActive(true);
        yield return new WaitForSeconds(1f);
        blockPanel.SetActive(true);
        AudioManager.instance.SoundSE("SYSTEM", 2);
        LeanTween.moveLocal(bossB2, new Vector3(-500f, -63f, 0f), 1.0f);
        yield return new WaitForSeconds(1.5f);
        bossB2.SetActive(false);
        bossB0.SetActive(true);
        blockPanel.SetActive(false);
    }

    public void TapBoard()
    {
        Destroy(board2);
        uiManager.OpenDialog(37);
        uiManager.NumberCheck(1);
        ResourcesManager.instance.ItemCollectionManager(20);
    }
    /// <summary>
    /// Each tap flips between locker2 and locker1, and the sound plays in both directions;
    /// TapLocker_L does the same with its own flag.
    /// </summary>
    public void TapLocker_R()
    {
        if(open_R == false)
        {
            locker_R.sprite = locker2;
            open_R = true;
        }
        else
        {
            locker_R.sprite = locker1;
            open_R = false;
        }
        AudioManager.instance.SoundSE("STAGE", 11);
    }
    public void TapLocker_L()
    {
        if (open_L == false)
        {
            locker_L.sprite = locker2;
            open_L = true;
        }
        else
        {
            locker_L.sprite = locker1;
            open_L = false;
        }
        AudioManager.instance.SoundSE("STAGE", 11);
    }

    //脱出
    public void TapDaisya()
    {
        bossB0.SetActive(false);
        bossB3.SetActive(true);
        StartCoroutine(GoriStop());
        AudioManager.instance.SoundSE("STAGE", 4);
    }
    /// <summary>
    /// StageOut comes 3 s after the start, and the BGM change and result sound are skipped while
    /// audio is paused.
    /// </summary>
    IEnumerator GoriStop()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();

        gori1.SetActive(true);
        LeanTween.moveLocal(gori1, new Vector3(-263f, -41f, 0f), 2f);
        yield return new WaitForSeconds(2.5f);
        gori1.SetActive(false);
        gori5.SetActive(true);

        AudioManager.instance.SoundSE("STAGE", 3);
        yield return new WaitForSeconds(.5f);
        uiManager.StageOut(12);
        if (AudioManager.pause == false)
        {
            AudioManager.instance.ChangeBGM("no");
            AudioManager.instance.SoundSE("RESULT", 7);
        }
    }
    public void BoardToDaisha()
    {
        bossB0.SetActive(false);
        board3.SetActive(true);
        StartCoroutine(GoriAway());
        AudioManager.instance.SoundSE("STAGE", 9);
    }
    /// <summary>
    /// The timeline runs as follows: gori1 moves for 3 s, bossB2 returns at 3.5 s, it walks left
    /// from 4.5 s, and the fade starts at 6 s and overlaps the walk. Stage24b therefore loads about
    /// 8 s after the tap.
    /// </summary>
    IEnumerator GoriAway()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        gori1.SetActive(true);
        LeanTween.moveLocal(gori1, new Vector3(237f, -41f, 0f), 3f);
        yield return new WaitForSeconds(3.5f);
        board3.SetActive(false);
        bossB2.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 1);
        bossB2.transform.localScale = new Vector2(1f, 1f);
        yield return new WaitForSeconds(1f);
        AudioManager.instance.SoundSE("SYSTEM", 2);
        LeanTween.moveLocal(bossB2, new Vector3(-1500f, -63f, 0f), 2.0f);
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(FadeControl());
    }
}
