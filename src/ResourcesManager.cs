/*
 * Holds localized sprites, texts, fonts and data files for the whole game, as a single instance
 * that lasts across scene loads. Most arrays are indexed by languageNo. Start sets languageNo from
 * the system language: 0 Japanese, 1 English, 2 Simplified Chinese, 3 Traditional Chinese and 4
 * Korean, with any other language falling back to 1. Every per-language array therefore needs at
 * least five entries in that order. Components that read languageNo get the detected value only
 * once this Start has run. The class also offers sprite lookups and PlayerPrefs collection flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResourcesManager : MonoBehaviour
{
    public static ResourcesManager instance;

    /// <summary>
    /// Hidden from the inspector because Start overwrites it.
    /// </summary>
    [HideInInspector]public int languageNo;

    [Header("【Common】")]
    public Sprite[] logo;
    public string[] iTunesURL;
    public string googlePlayURL;
    public string eurekaURL;

    [Space]
    [Header("【StageSelect】")]
    public string[] appsText;
    public string[] settingText;
    [Multiline(2)] public string[] appsSuggestText;
    public string[] policyHeader;
    public TextAsset[] policyTextFile;

    [Space]
    [Header("【Stage】")]
    public Font zhFont;
    public Font koFont;
    public string[] stageText;
    [Multiline(2)]public string[] stage24Text;
    [Multiline(2)] public string[] stage24aText;
    [Multiline(2)] public string[] endText;
    [Multiline]public string[] reviewText;
    public string[] yesText;
    public string[] noText;

    [Space]
    public Sprite[] menuBtn_Img;
    public Sprite[] hintBtn_Img;
    public Sprite[] retryBtn_Img;
    public Sprite[] otherStageBtn_Img;
    public Sprite[] hintBtnResult_Img;
    public Sprite[] ClearHeader_Img;
    public Sprite[] OutHeader_Img;
    public Sprite[] clearImg;
    public Sprite[] outImg;
    public Sprite[] dialogItem;
    public string[] inDialogText;

    [Space]
    [Header("【HintPanel】")]
    public TextAsset[] hintDatabase;
    public Sprite[] viewHintBtn_Img;
    public Sprite[] viewAnswerBtn_Img;
    public string[] hintFrameText;
    public string[] hintIndex;
    public string[] answerIndex;

    [Space]
    public string[] cantCaution;
    public string[] cantLoad;

    [Space]
    [Header("【PictureLibrary】")]
    public TextAsset[] albumDatabase;
    public string[] headerText_picLib;
    public string[] hintFrameText_picLib;

    [Space]
    [Header("【ItemLibrary】")]
    public TextAsset[] itemDatabase;
    public string[] headerText_itemLib;
    public Sprite[] viewHint_album;

    private void Awake()
    {
        // A copy arriving with a later scene destroys its own GameObject, so the first instance
        // and its detected language remain.
        if (instance != null) { Destroy(gameObject); }
        else if (instance == null) { instance = this; }
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        if (Application.systemLanguage == SystemLanguage.Japanese) { languageNo = 0; } else
        if (Application.systemLanguage == SystemLanguage.English) { languageNo = 1; } else
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified) { languageNo = 2; } else
        if (Application.systemLanguage == SystemLanguage.ChineseTraditional) { languageNo = 3; } else
        if (Application.systemLanguage == SystemLanguage.Korean) { languageNo = 4; } else
        { languageNo = 1; }
    }

    /// <summary>
    /// These lookups index directly and throw for an out-of-range number.
    /// </summary>
    public Sprite StageClear(int resultNo)
    {
        return clearImg[resultNo];
    }
    public Sprite StageOut(int resultNo)
    {
        return outImg[resultNo];
    }
    public Sprite ReturnDialogImg(int getItemNo)
    {
        return dialogItem[getItemNo];
    }

    /// <summary>
    /// For example, picNo 3 uses the key "PICTURE3". A missing key reads as 0 and becomes 1, and
    /// any other stored value is left untouched.
    /// </summary>
    public void PictureCollectionManager(int picNo)
    {
        string view = "PICTURE" + picNo;

        if (PlayerPrefs.GetInt(view) == 0)
        {
            PlayerPrefs.SetInt(view, 1);
        }
    }

    /// <summary>
    /// Same rule as PictureCollectionManager, using keys "ITEM" + itemNo.
    /// </summary>
    public void ItemCollectionManager(int itemNo)
    {
        string getItem = "ITEM" + itemNo;

        if (PlayerPrefs.GetInt(getItem) == 0)
        {
            PlayerPrefs.SetInt(getItem, 1);
        }
    }
}
