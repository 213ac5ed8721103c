/*
 * Works out the stage number from the active scene's name and fills in the localized stage labels
 * and logo. Awake first reads the language, the stage texts and the logo from ResourcesManager, so
 * that instance must already exist. NameToNo then maps the scene name to a number and calls
 * refreshStagename to write the labels. HintManager reads stageNo in its Start, which relies on
 * this Awake having run first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StageNoManager : MonoBehaviour
{
    public Text inStageNo;
    public Text loadStageNo;
    public Image logo;

    private string sceneName;
    private string stageText;
    private string stage24aText;
    /// <summary>
    /// Set only by NameToNo, always within 1 to 24.
    /// </summary>
    [HideInInspector]public int stageNo;
    private int languageNo;

    private void Awake()
    {
        languageNo = ResourcesManager.instance.languageNo;
        stageText = ResourcesManager.instance.stageText[languageNo];
        stage24aText = ResourcesManager.instance.stage24aText[languageNo];
        logo.sprite = ResourcesManager.instance.logo[languageNo];
        sceneName = SceneManager.GetActiveScene().name;
        NameToNo();
    }

    /// <summary>
    /// "Stage1" to "Stage23" map to 1 to 23. For example, "Stage7" gives 7. Every other name,
    /// including Stage24a, b and c, gives 24.
    /// </summary>
    public void NameToNo()
    {
        if (sceneName == "Stage1")
        {
            stageNo = 1;
        }
        else if (sceneName == "Stage2")
        {
            stageNo = 2;
        }
        else if (sceneName == "Stage3")
        {
            stageNo = 3;
        }
        else if (sceneName == "Stage4")
        {
            stageNo = 4;
        }
        else if (sceneName == "Stage5")
        {
            stageNo = 5;
        }
        else if (sceneName == "Stage6")
        {
            stageNo = 6;
        }
        else if (sceneName == "Stage7")
        {
            stageNo = 7;
        }
        else if (sceneName == "Stage8")
        {
            stageNo = 8;
        }
        else if (sceneName == "Stage9")
        {
            stageNo = 9;
        }
        else if (sceneName == "Stage10")
        {
            stageNo = 10;
        }
        else if (sceneName == "Stage11")
        {
            stageNo = 11;
        }
        else if (sceneName == "Stage12")
        {
            stageNo = 12;
        }
        else if (sceneName == "Stage13")
        {
            stageNo = 13;
        }
        else if (sceneName == "Stage14")
        {
            stageNo = 14;
        }
        else if (sceneName == "Stage15")
        {
            stageNo = 15;
        }
        else if (sceneName == "Stage16")
        {
            stageNo = 16;
        }
        else if (sceneName == "Stage17")
        {
            stageNo = 17;
        }
        else if (sceneName == "Stage18")
        {
            stageNo = 18;
        }
        else if (sceneName == "Stage19")
        {
            stageNo = 19;
        }
        else if (sceneName == "Stage20")
        {
            stageNo = 20;
        }
        else if (sceneName == "Stage21")
        {
            stageNo = 21;
        }
        else if (sceneName == "Stage22")
        {
            stageNo = 22;
        }
        else if (sceneName == "Stage23")
        {
            stageNo = 23;
        }
        else
        {
            stageNo = 24;
        }

        refreshStagename();
    }

    /// <summary>
    /// Stage24a gets its own loading label, and every other scene joins stageText directly to the
    /// number with no separator. The in-stage label always uses the number form, so Stage24a still
    /// shows stageText followed by 24 there.
    /// </summary>
    void refreshStagename()
    {
        if(sceneName == "Stage24a")
        {
            loadStageNo.text = stage24aText;
        }
        else
        {
            loadStageNo.text = stageText + stageNo;
        }

        inStageNo.text = stageText + stageNo;

        // Same language-to-font rule as HintManager: languages 2 and 3 use zhFont, language 4 uses
        // koFont, and the others keep the scene fonts.
        if (languageNo == 2 || languageNo == 3)
        {
            inStageNo.font = ResourcesManager.instance.zhFont;
            loadStageNo.font = ResourcesManager.instance.zhFont;
        }
        else if (languageNo == 4)
        {
            inStageNo.font = ResourcesManager.instance.koFont;
            loadStageNo.font = ResourcesManager.instance.koFont;
        }
    }
}
