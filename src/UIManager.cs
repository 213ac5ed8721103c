/*
 * Runs the shared interface of a stage scene. Start shows a one-second loading panel (except in
 * the three Stage24 scenes), fills button and header images for the current language, and shows
 * the first view's button. Side-button taps then scroll the background between two views over ten
 * physics steps. Item dialogs keep an item number from NumberCheck, which TapOKbtn passes to
 * ItemlistManager. StageClear and StageOut show a result panel and start OpenBtns to reveal
 * buttons after a delay, while retry and stage-list taps load scenes and adjust ads and music.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    GameObject background;
    public GameObject dialogPanel;
    public GameObject clearPanel;
    public Image clearImage;
    public GameObject outPanel;
    public Image outImage;
    public GameObject retryBtn2;
    public GameObject retryBtn3;
    public GameObject otherStageBtn2;
    public GameObject hintBtn_inResult;
    public GameObject safeAreaPanel;
    [SerializeField] ItemlistManager itemlistManager;
    [SerializeField] StageNoManager stageNoManager;
    public GameObject rightBtn;
    public GameObject leftBtn;
    public GameObject blockPanel;
    public GameObject menuPanel;
    public GameObject hintPanel;
    public GameObject sceneLoadPanel;
    public Image loadingLogo_Img;
    public Image menuBtn_Img;
    public Image hintBtn_Img;
    public Image retryBtn1_Img;
    public Image retryBtn2_Img;
    public Image retryBtn3_Img;
    public Image otherStageBtn1_Img;
    public Image otherStageBtn2_Img;
    public Image hintBtnResult_Img;
    public Image clearHeader_Img;
    public Image outHeader_Img;
    /// <summary>
    /// Each flag stays true for a whole scroll; FixedUpdate clears both once moveValue reaches 10.
    /// </summary>
    bool RightBtnTapped = false;
    bool LeftBtnTapped = false;
    float moveValue = 0.0f;
    const int view1 = 1;
    const int view2 = 2;
    /// <summary>
    /// Counts left taps, capped at 2 by TapLeftBtn.
    /// </summary>
    int countFor23 = 0;
    int itemNo;

    string stageName;

    //ダイアログ表示を見て表示するものを入力
    public Image itemImage;
    public Text dialogText;


    private void Awake()
    {
        // Read in Awake, which runs before Start, so every later branch on the Stage24 scene names
        // sees it.
        stageName = SceneManager.GetActiveScene().name;
    }


    // Start is called before the first frame update
    void Start()
    {
        // The three Stage24 scenes skip the loading panel and its sound; LoadFinish still runs and
        // just hides it.
        if (stageName != "Stage24a" && stageName != "Stage24b" && stageName != "Stage24c")
        {
            sceneLoadPanel.SetActive(true);
            AudioManager.instance.SoundSE("SYSTEM", 2);
        }

        background = GameObject.Find("Background");

        safeAreaPanel.SetActive(true);

        // Starts in the first view, with only the right button shown.
        BtnManager(view1);

        Invoke(nameof(LoadFinish), 1.0f);

        Localization();
    }
    //ローディング
    void LoadFinish()
    {
        sceneLoadPanel.SetActive(false);
    }

    //ローカライズ
    void Localization()
    {
        // languageNo indexes every localized array below, so each array needs an entry at that
        // index.
        int languageNo = ResourcesManager.instance.languageNo;
        loadingLogo_Img.sprite = ResourcesManager.instance.logo[languageNo];
        menuBtn_Img.sprite = ResourcesManager.instance.menuBtn_Img[languageNo];
        hintBtn_Img.sprite = ResourcesManager.instance.hintBtn_Img[languageNo];
        retryBtn1_Img.sprite = ResourcesManager.instance.retryBtn_Img[languageNo];
        retryBtn2_Img.sprite = ResourcesManager.instance.retryBtn_Img[languageNo];
        retryBtn3_Img.sprite = ResourcesManager.instance.retryBtn_Img[languageNo];
        otherStageBtn1_Img.sprite = ResourcesManager.instance.otherStageBtn_Img[languageNo];
        otherStageBtn2_Img.sprite = ResourcesManager.instance.otherStageBtn_Img[languageNo];
        hintBtnResult_Img.sprite = ResourcesManager.instance.hintBtnResult_Img[languageNo];
        clearHeader_Img.sprite = ResourcesManager.instance.ClearHeader_Img[languageNo];
        outHeader_Img.sprite = ResourcesManager.instance.OutHeader_Img[languageNo];
        dialogText.text = ResourcesManager.instance.inDialogText[languageNo];

        // Numbers 2 and 3 both take zhFont and 4 takes koFont; any other number keeps the font set
        // in the scene.
        if(languageNo == 2)
        {
            dialogText.font = ResourcesManager.instance.zhFont;
        }
        else if(languageNo == 3)
        {
            dialogText.font = ResourcesManager.instance.zhFont;
        }
        else if (languageNo == 4)
        {
            dialogText.font = ResourcesManager.instance.koFont;
        }
        
    }


    /// <summary>
    /// Runs once per physics step, so a scroll takes ten steps of 72 units: a right tap moves the
    /// background from x 0 to x -720, and a left tap moves it back by +720. blockPanel stays on
    /// meanwhile. If both flags are set, the right branch wins.
    /// </summary>
    void FixedUpdate()
    {
        if (RightBtnTapped && moveValue < 10)
        {
            background.transform.localPosition += new Vector3(-72.0f, 0.0f, 0.0f);
            moveValue++;
            blockPanel.SetActive(true);

            BtnManager(view2);

        }
        else if (LeftBtnTapped && moveValue < 10)
        {
            background.transform.localPosition += new Vector3(72.0f, 0.0f, 0.0f);
            moveValue++;
            blockPanel.SetActive(true);
            BtnManager(view1);
        }
        else if (moveValue >= 10)
        {
            blockPanel.SetActive(false);
            RightBtnTapped = false;
            LeftBtnTapped = false;
            moveValue = 0.0f;

        }
    }

    void BtnManager(int view)
    {
        // Any value other than the two view constants leaves both buttons as they are.
        switch (view)
        {
            case view1:
                rightBtn.SetActive(true);
                leftBtn.SetActive(false);
                break;
            case view2:
                rightBtn.SetActive(false);
                leftBtn.SetActive(true);
                break;
        }

    }

    //向き変更ボタン関係
    public void TapRightBtn()
    {
        RightBtnTapped = true;
    }
    public void TapLeftBtn()
    {
        LeftBtnTapped = true;
        if (countFor23 < 2)
        {
            countFor23++;
        }
    }
    /// <summary>
    /// True only during a right scroll, since FixedUpdate clears the flag when the scroll ends.
    /// </summary>
    public bool MoveBackground()
    {
        return RightBtnTapped;
    }
    public int MoveBackCount_23()
    {
        return countFor23;
    }

    public bool MoveBackLeft_23()
    {
        return LeftBtnTapped;
    }

    public void TapMenuBtn()
    {
        menuPanel.SetActive(true);
        AudioManager.instance.SoundSE("SYSTEM", 0);
    }

    public void TapHintBtn()
    {
        hintPanel.SetActive(true);
        AudioManager.instance.SoundSE("SYSTEM", 0);
    }
    public void TapHintBtn_inResult()
    {
        hintPanel.SetActive(true);
        AudioManager.instance.SoundSE("SYSTEM", 0);
    }
    public void BtnsFalse()
    {
        rightBtn.SetActive(false);
        leftBtn.SetActive(false);
    }
    //ダイアログ表示
    public void OpenDialog(int itemNo)
    {
        dialogPanel.SetActive(true);
        itemImage.sprite = ResourcesManager.instance.ReturnDialogImg(itemNo);
        AudioManager.instance.SoundSE("SYSTEM", 1);
    }

    //ダイアログを開くときに、アイテム番号聞いて保管
    public void NumberCheck(int getItemNo)
    {
        itemNo = getItemNo;
    }

    //OKボタンタップしたら　アイテム表示
    public void TapOKbtn()
    {
        dialogPanel.SetActive(false);
        itemlistManager.DisplayItem(itemNo);
        AudioManager.instance.SoundSE("SYSTEM", 0);
    }

    public void StageClear(int resultNo)
    {
        // Swaps the banner ad for the rectangle ad, and counts this clear toward the interstitial
        // check in OpenBtns.
        AdManager.instance.ShowBanner(false);
        AdManager.instance.ShowRectangle(true);

        blockPanel.SetActive(false);
        clearPanel.SetActive(true);
        clearImage.sprite = ResourcesManager.instance.StageClear(resultNo);
        AdManager.interstitialCount++;

        StartCoroutine(OpenBtns("CL"));

    }

    public void StageOut(int resultNo)
    {
        // Stage24a and Stage24b leave the ads as they are; Stage24c switches them like other
        // stages.
        if (stageName != "Stage24a" && stageName != "Stage24b")
        {
            AdManager.instance.ShowBanner(false);
            AdManager.instance.ShowRectangle(true);
        }
        blockPanel.SetActive(false);
        outPanel.SetActive(true);
        outImage.sprite = ResourcesManager.instance.StageOut(resultNo);
        StartCoroutine(OpenBtns("GO"));
    }

    /// <summary>
    /// Waits 0.5 s first. After a clear with interstitialCount at 3 or more, the interstitial is
    /// shown and the buttons appear at 1.5 s; after any other clear they appear at 1.0 s. After an
    /// out, the buttons appear at 1.0 s. Any other name shows no buttons.
    /// </summary>
    IEnumerator OpenBtns(string resultName)
    {
        yield return new WaitForSeconds(0.5f);

        if(resultName == "CL")
        {
            if (AdManager.interstitialCount >= 3)
            {
                AdManager.instance.ShowInterstitial();
                yield return new WaitForSeconds(1.0f);
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
            }

            retryBtn2.SetActive(true);
            otherStageBtn2.SetActive(true);
        }

        else if(resultName == "GO")
        {
            yield return new WaitForSeconds(0.5f);
            retryBtn3.SetActive(true);
            hintBtn_inResult.SetActive(true);
        }


       
    }
    //Pause画面プレイBtn
    public void TapCancelBtn()
    {
        menuPanel.SetActive(false);
        AudioManager.instance.SoundSE("SYSTEM", 3);
    }
    //Pause画面Retry行く
    public void TapRetryBtn()
    {
        // Other stages reload themselves and get the banner back. Every Stage24 scene restarts
        // from Stage24a and switches to "st24" music unless AudioManager.pause is set. LoadScene
        // finishes on the next frame, so the calls after it still run.
        AdManager.instance.ShowRectangle(false);
        if(stageName != "Stage24a" && stageName != "Stage24b" && stageName != "Stage24c")
        {
            SceneManager.LoadScene(stageName);
            AdManager.instance.ShowBanner(true);
        }
        else
        {
            SceneManager.LoadScene("Stage24a");
            if(AudioManager.pause == false)
            {
                AudioManager.instance.ChangeBGM("st24");
            }         
        }


    }
    //Pause画面 → ステージ一覧
    public void TapOtherStageBtn()
    {
        AdManager.instance.ShowRectangle(false);
        AdManager.instance.ShowBanner(true);
        AudioManager.instance.SoundSE("SYSTEM", 0);

        // Leaving a Stage24 scene switches the music back to "normal" unless AudioManager.pause is
        // set.
        if (stageName == "Stage24a" || stageName == "Stage24b" || stageName == "Stage24c" )
        {
            if (AudioManager.pause == false)
            {
                AudioManager.instance.ChangeBGM("normal");
            }
        }

        SceneManager.LoadScene("StageSelect");
    }


}
