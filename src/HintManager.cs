/*
 * Runs a stage's hint panel. It localizes labels from ResourcesManager by language index and loads
 * a semicolon-separated hint/answer table. It then reveals the hint or the answer, either directly
 * or after requesting a rewarded video from AdManager. Start reads languageNo from
 * ResourcesManager and stageNo from StageNoManager, which sets it in its own Awake. ReturnReward
 * reveals the text, sends an analytics event and stores a PlayerPrefs flag. CheckViewReward reads
 * that flag on later visits and calls ReturnReward again. Stage 24 is split across the scenes
 * Stage24a, Stage24b and Stage24c, each with its own answer row and answer flag, and it skips the
 * hint labels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using System.IO;

public class HintManager : MonoBehaviour
{
    public GameObject viewHintBtn;
    public Image viewHintBtn_Img;
    public GameObject viewAnswerBtn;
    public Image viewAnswerBtn_Img;

    public GameObject hintLog;
    public GameObject answerLog;
    public Text hintFrameText;

    public Text hintIndex;
    public Text hintText;
    public Text answerIndex;
    public Text answerText;

    public GameObject errorPanel;
    public Text errorText;

    /// <summary>
    /// Assigned in the inspector. Its stageNo is filled in during its Awake, which runs before this
    /// component's Start.
    /// </summary>
    [SerializeField] private StageNoManager stageNoManager;
    private int thisStageNo;
    private int languageNo;
    private string sceneName;

    private string rewardType;

    private TextAsset textFile;
    /// <summary>
    /// Each entry is one line of the table split on ';', with field 0 the hint and field 1 the
    /// answer. The row index is the stage number, so stage 1 reads row 1. Rows 24, 25 and 26 hold
    /// the answers for Stage24a, b and c.
    /// </summary>
    private List<string[]> hintAnswerDatabase = new List<string[]>();

    private void Start()
    {
        languageNo = ResourcesManager.instance.languageNo;
        thisStageNo = stageNoManager.stageNo;
        sceneName = SceneManager.GetActiveScene().name;

        // Stage 24 leaves the view-hint button sprite and the hint heading as they are in the
        // scene.
        if (thisStageNo != 24)
        {
            viewHintBtn_Img.sprite = ResourcesManager.instance.viewHintBtn_Img[languageNo];
            hintIndex.text = ResourcesManager.instance.hintIndex[languageNo];
        }

        viewAnswerBtn_Img.sprite = ResourcesManager.instance.viewAnswerBtn_Img[languageNo];
        hintFrameText.text = ResourcesManager.instance.hintFrameText[languageNo];
        answerIndex.text = ResourcesManager.instance.answerIndex[languageNo];

        // The table must be loaded before CheckViewReward runs, because ReturnReward reads rows
        // from it straight away through SearchHint and SearchAnswer.
        LoadDatabase();
        CheckViewReward();
        FontSetting();
    }

    /// <summary>
    /// Languages 2 and 3 get zhFont and language 4 gets koFont, each with the same size changes.
    /// Languages 0 and 1 keep the fonts and sizes set in the scene.
    /// </summary>
    private void FontSetting()
    {
        if (languageNo == 2 || languageNo == 3)
        {
            Font font = ResourcesManager.instance.zhFont;

            if (thisStageNo != 24)
            {
                hintText.fontSize = 50;
                hintIndex.font = font;
                hintText.font = font;
            }

            hintFrameText.fontSize = 40;
            answerText.fontSize = 50;
            hintFrameText.font = font;

            answerIndex.font = font;
            answerText.font = font;
            errorText.font = font;
        }
        else if (languageNo == 4)
        {
            Font font = ResourcesManager.instance.koFont;

            if (thisStageNo != 24)
            {
                hintText.fontSize = 50;
                hintIndex.font = font;
                hintText.font = font;
            }

            hintFrameText.fontSize = 40;
            answerText.fontSize = 50;
            hintFrameText.font = font;

            answerIndex.font = font;
            answerText.font = font;
            errorText.font = font;
        }
    }

    private void LoadDatabase()
    {
        textFile = ResourcesManager.instance.hintDatabase[languageNo];
        StringReader reader = new StringReader(textFile.text);
        // Peek returns -1 only at the end of the text, so every line is read. An empty line
        // becomes an array holding one empty string.
        while (reader.Peek() > -1)
        {
            var line = reader.ReadLine();
            // Extra semicolons in a line produce extra fields, but only fields 0 and 1 are ever
            // read.
            var values = line.Split(';');
            hintAnswerDatabase.Add(values);
        }
    }

    private void CheckViewReward()
    {
        // GetInt returns 0 for a missing key, so nothing is revealed until a reward has been
        // stored. The hint key uses only the stage number, so the three stage-24 scenes share
        // "VIEW_HINT24", while their answer keys are per scene.
        if (PlayerPrefs.GetInt("VIEW_HINT" + thisStageNo) == 1)
        {
            ReturnReward(1);
        }

        if (thisStageNo == 24)
        {
            if (sceneName == "Stage24a" && PlayerPrefs.GetInt("VIEW_ANSWER24a") == 1)
            {
                ReturnReward(2);
            }
            else if (sceneName == "Stage24b" && PlayerPrefs.GetInt("VIEW_ANSWER24b") == 1)
            {
                ReturnReward(2);
            }
            else if (sceneName == "Stage24c" && PlayerPrefs.GetInt("VIEW_ANSWER24c") == 1)
            {
                ReturnReward(2);
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("VIEW_ANSWER" + thisStageNo) == 1)
            {
                ReturnReward(2);
            }
        }
    }

    public void TapHintCanselBtn()
    {
        gameObject.SetActive(false);
        AudioManager.instance.SoundSE("SYSTEM", 3);
    }
    /// <summary>
    /// When offline, shows the localized cantCaution text on the error panel instead of requesting
    /// the video tagged "hint".
    /// </summary>
    public void TapViweHintBtn()
    {
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            errorPanel.SetActive(true);
            errorText.text = ResourcesManager.instance.cantCaution[languageNo];
        }
        else
        {
            AdManager.instance.ShowRewardedVideo("hint");
        }
    }
    /// <summary>
    /// Same network check as the hint button, but the video request is tagged "answer".
    /// </summary>
    public void TapViweAnswerBtn()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            errorPanel.SetActive(true);
            errorText.text = ResourcesManager.instance.cantCaution[languageNo];
        }
        else
        {
            AdManager.instance.ShowRewardedVideo("answer");
        }
    }
    /// <summary>
    /// For example, stage 5 shows hintAnswerDatabase[5][0]. A table with too few rows or fields
    /// throws here.
    /// </summary>
    public void SearchHint()
    {
        string getHint = hintAnswerDatabase[thisStageNo][0];
        hintText.text = getHint;
    }

    public void SearchAnswer()
    {
        string getAnswer;

        // Stage24a reads row 24, Stage24b row 25 and Stage24c row 26. Any other scene name at
        // stage 24 leaves answerText unchanged.
        if (thisStageNo == 24)
        {
            if(sceneName == "Stage24a")
            {
                getAnswer = hintAnswerDatabase[24][1];
                answerText.text = getAnswer;
            }
            else if(sceneName == "Stage24b")
            {
                getAnswer = hintAnswerDatabase[25][1];
                answerText.text = getAnswer;
            }
            else if (sceneName == "Stage24c")
            {
                getAnswer = hintAnswerDatabase[26][1];
                answerText.text = getAnswer;
            }
        }
        else
        {
            getAnswer = hintAnswerDatabase[thisStageNo][1];
            answerText.text = getAnswer;
        }
    }

    /// <summary>
    /// 1 reveals the hint, hides its button and enables the answer button's Button component. 2
    /// reveals the answer. Any other value does nothing. The flags are written on every call,
    /// including calls from CheckViewReward, so reopening a rewarded stage sends the analytics
    /// event again.
    /// </summary>
    public void ReturnReward(int returnNo)
    {
        if(returnNo == 1)
        {
            viewHintBtn.SetActive(false);
            hintLog.SetActive(true);
            SearchHint();
            viewAnswerBtn.GetComponent<Button>().enabled = true;
            viewAnswerBtn_Img.color = new Color(255, 255, 255, 255);
            Hint_SendAnalytics();
            PlayerPrefs.SetInt("VIEW_HINT" + thisStageNo, 1);
        }
        else if(returnNo == 2)
        {
            viewAnswerBtn.SetActive(false);
            answerLog.SetActive(true);
            SearchAnswer();
            Answer_SendAnalytics();

            // Stage 24 stores one answer flag per scene, matching the separate answer rows in
            // SearchAnswer.
            if(thisStageNo == 24)
            {
                if(sceneName == "Stage24a")
                {
                    PlayerPrefs.SetInt("VIEW_ANSWER24a", 1);
                }
                else if(sceneName == "Stage24b")
                {
                    PlayerPrefs.SetInt("VIEW_ANSWER24b", 1);
                }
                else if (sceneName == "Stage24c")
                {
                    PlayerPrefs.SetInt("VIEW_ANSWER24c", 1);
                }
            }
            else
            {
                PlayerPrefs.SetInt("VIEW_ANSWER" + thisStageNo, 1);
            }
        }
    }

    /// <summary>
    /// Uses the same error panel as the offline case, but with the cantLoad text.
    /// </summary>
    public void OpenCantLoad()
    {
        errorPanel.SetActive(true);
        errorText.text = ResourcesManager.instance.cantLoad[languageNo];
    }
    public void TapErrorPanelOK()
    {
        errorPanel.SetActive(false);
        AudioManager.instance.SoundSE("SYSTEM", 0);
    }

    /// <summary>
    /// Sends a "viewReward" event whose single key names the stage band and whose value is the
    /// stage number. For example, stage 13 sends {"Hint_9-16": 13}. Stage numbers above 24 send
    /// nothing.
    /// </summary>
    private void Hint_SendAnalytics()
    {
        if (thisStageNo <= 8)
        {
            string customEventName = "viewReward";
            var analyticsData = new Dictionary<string, object>() { { "Hint_1-8", thisStageNo } };
            AnalyticsEvent.Custom(customEventName, analyticsData);
        }
        else if (thisStageNo > 8 && thisStageNo <= 16)
        {
            string customEventName = "viewReward";
            var analyticsData = new Dictionary<string, object>() { { "Hint_9-16", thisStageNo } };
            AnalyticsEvent.Custom(customEventName, analyticsData);
        }
        else if (thisStageNo > 16 && thisStageNo <= 24)
        {
            string customEventName = "viewReward";
            var analyticsData = new Dictionary<string, object>() { { "Hint_17-24", thisStageNo } };
            AnalyticsEvent.Custom(customEventName, analyticsData);
        }
    }

    /// <summary>
    /// Mirrors Hint_SendAnalytics with "Answer_" keys. All three stage-24 scenes send
    /// {"Answer_17-24": 24}.
    /// </summary>
    private void Answer_SendAnalytics()
    {
        if (thisStageNo <= 8)
        {
            string customEventName = "viewReward";
            var analyticsData = new Dictionary<string, object>() { { "Answer_1-8", thisStageNo } };
            AnalyticsEvent.Custom(customEventName, analyticsData);
        }
        else if (thisStageNo > 8 && thisStageNo <= 16)
        {
            string customEventName = "viewReward";
            var analyticsData = new Dictionary<string, object>() { { "Answer_9-16", thisStageNo } };
            AnalyticsEvent.Custom(customEventName, analyticsData);
        }
        else if (thisStageNo > 16 && thisStageNo <= 24)
        {
            string customEventName = "viewReward";
            var analyticsData = new Dictionary<string, object>() { { "Answer_17-24", thisStageNo } };
            AnalyticsEvent.Custom(customEventName, analyticsData);
        }
    }
}
