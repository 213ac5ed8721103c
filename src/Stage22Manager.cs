/*
 * Runs one stage as a set of UI tap handlers that swap sprites, toggle GameObjects and set flags,
 * and those flags decide how the stage ends. Start must run before any tap, because it finds the
 * UIManager and BlockPanel by name. Taking all three pants sets three belt flags, and Update then
 * calls ItemlistReset every frame until item2, item3 and item4 are all active. The window needs
 * one tap to open; a second tap ends the stage by one of three paths, depending on whether the
 * rope, the belt or neither was placed. Only the belt path reaches Clear, which records progress
 * in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage22Manager : MonoBehaviour
{
    /// <summary>
    /// Filled in Start by name lookup; every handler that blocks input or opens dialogs depends on
    /// these being set.
    /// </summary>
    GameObject prefabs;
    GameObject blockPanel;
    UIManager uiManager;
    int thisStageNo = 22;
    /// <summary>
    /// Each flag is set by one TapPants branch and cleared with the others in ItemlistReset.
    /// </summary>
    bool getBelt_A, getBelt_B, getBelt_Ota;
    /// <summary>
    /// windowOpen is set by the first TapWindow; usedRope and usedBelt are set by RopeToWindow and
    /// BeltToWindow and are exposed by the Check methods.
    /// </summary>
    bool windowOpen, usedRope, usedBelt;

    public GameObject buka0, buka6, buka7, buka9, buka19;
    public GameObject boss21, boss22;
    public GameObject rope3, rope4, rope5, belt3;

    public Image window;
    public Sprite window2;
    public Image pants1_L, pants1_R;
    public Sprite pants2;
    public Image pants3;
    public Sprite pants4;
    public Image toilet1;
    public Sprite toilet2;
    public Image toilet3;
    public Sprite toilet4;

    public GameObject item2, item3, item4;
    [SerializeField] ST22_Item2 st22_Item2;
    [SerializeField] ST22_Item3 st22_Item3;
    [SerializeField] ST22_Item4 st22_Item4;

    void Start()
    {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
    }

    void Update()
    {
        // This is polled every frame, so if the flags are true but the items are not all active
        // yet, the check simply repeats next frame.
        if (getBelt_A && getBelt_B && getBelt_Ota)
        {
            ItemlistReset();
        }
    }

    void ItemlistReset()
    {
        if (item2.activeSelf && item3.activeSelf && item4.activeSelf)
        {
            st22_Item2.TagCheck();
            st22_Item3.TagCheck();
            st22_Item4.TagCheck();
            // Clearing the three flags stops Update from calling this again, so the dialog and
            // collection entry fire once per full set.
            getBelt_A = false;
            getBelt_B = false;
            getBelt_Ota = false;
            uiManager.OpenDialog(32);
            uiManager.NumberCheck(5);
            ResourcesManager.instance.ItemCollectionManager(17);
        }
    }

    void Clear()
    {
        uiManager.StageClear(11);
        AudioManager.instance.SoundSE("RESULT", 0);
        ResourcesManager.instance.PictureCollectionManager(28);
        // The stored value only ever rises: with "CLEAR" at 25, finishing stage 22 leaves it at
        // 25; with it at 20, it becomes 22.
        if (PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
        {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }

    //女子便所のズボン
    public void TapPants(string man)
    {
        // Each branch runs once per name, because its flag turns true and raycastTarget is turned
        // off so that image stops taking taps; an unknown name or a repeat does nothing.
        if (man == "yanA" && getBelt_A == false)
        {
            pants1_L.sprite = pants2;
            uiManager.OpenDialog(31);
            uiManager.NumberCheck(2);
            getBelt_A = true;
            pants1_L.raycastTarget = false;
        }
        else if (man == "yanB" && getBelt_B == false)
        {
            pants1_R.sprite = pants2; 
            uiManager.OpenDialog(31);
            uiManager.NumberCheck(3);
            getBelt_B = true;
            pants1_R.raycastTarget = false;
        }
        else if (man == "ota" && getBelt_Ota == false)
        {
            pants3.sprite = pants4;
            uiManager.OpenDialog(31);
            uiManager.NumberCheck(4);
            getBelt_Ota = true;
            pants3.raycastTarget = false;
        }
    }

    void Out()
    {
        uiManager.StageOut(3);
        AudioManager.instance.SoundSE("RESULT", 4);
    }

    //女子便所の換気口
    public void TapWindow()
    {
        // The first tap only opens the vent; the escape logic needs windowOpen already true.
        if (windowOpen == false)
        {
            window.sprite = window2;
            windowOpen = true;
            AudioManager.instance.SoundSE("STAGE", 5);
        }
        else
        {
            blockPanel.SetActive(true);
            uiManager.BtnsFalse();
            // Rope is tested before belt, so if both were placed the rope path, which ends in
            // StageOut, wins over the belt path.
            if (usedRope == false && usedBelt == false)
            {
                buka0.SetActive(false);
                buka9.SetActive(true);
                Invoke("Out", 1f);
                AudioManager.instance.SoundSE("STAGE", 10);
            }
            else if (usedRope == true)
            {
                StartCoroutine(OutWindow(false));
            }
            else if (usedBelt == true)
            {
                StartCoroutine(OutWindow(true));
            }
        }
    }
    /// <summary>
    /// With clear true, Clear runs 1.5 s after the start; with false, the rope swaps at 1.5 s and
    /// StageOut follows at 2.5 s.
    /// </summary>
    IEnumerator OutWindow(bool clear)
    {
        buka0.SetActive(false);
        buka19.SetActive(true);
        yield return new WaitForSeconds(1f);

        if (clear == true)
        {
            buka19.SetActive(false);
            AudioManager.instance.SoundSE("STAGE", 4);
            yield return new WaitForSeconds(.5f);
            Clear();
        }
        else if (clear == false)
        {
            buka19.SetActive(false);
            yield return new WaitForSeconds(.5f);
            rope4.SetActive(false);
            rope5.SetActive(true);
            AudioManager.instance.SoundSE("STAGE", 26);
            yield return new WaitForSeconds(1f);
            uiManager.StageOut(3);
            AudioManager.instance.SoundSE("RESULT", 4);
        }
    }

    //女子便所の水洗レバー
    public void TapToilet1()
    {
        // Input stays blocked for the rest of the sequence, because OutFlow ends in StageOut
        // without turning the panel off.
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        AudioManager.instance.SoundSE("STAGE", 4);
        buka0.SetActive(false);
        buka6.SetActive(true);
        StartCoroutine(OutFlow());
    }
    /// <summary>
    /// The total time is 2.5 s: the bowl sprite changes at 0.5 s, boss22 replaces boss21 at 1.5 s,
    /// and StageOut runs at 2.5 s.
    /// </summary>
    IEnumerator OutFlow()
    {
        yield return new WaitForSeconds(.5f);
        toilet1.sprite = toilet2;
        boss21.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 11);
        yield return new WaitForSeconds(1f);
        boss21.SetActive(false);
        boss22.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 3);
        buka6.SetActive(false);
        buka7.SetActive(true);
        yield return new WaitForSeconds(1f);
        uiManager.StageOut(10);
        AudioManager.instance.SoundSE("RESULT", 2);
        ResourcesManager.instance.PictureCollectionManager(27);
    }

    //女子便所の水洗のフタ
    public void TapToilet3()
    {
        // The lid sprite is set on every tap, so repeated taps only replay the sound.
        toilet3.sprite = toilet4;
        // Once the rope is taken it is destroyed, so the lid shows it only until then.
        if (rope3 != null)
        {
            rope3.SetActive(true);
        }
        AudioManager.instance.SoundSE("STAGE", 11);
    }
    public void TapRope3()
    {
        Destroy(rope3);
        uiManager.OpenDialog(30);
        uiManager.NumberCheck(1);
    }
    /// <summary>
    /// Both placement methods only set a flag and show the object; nothing here clears a flag, so a
    /// placement lasts for the rest of the stage.
    /// </summary>
    public void RopeToWindow()
    {
        rope4.SetActive(true);
        usedRope = true;
        AudioManager.instance.SoundSE("STAGE", 19);
    }
    public void BeltToWindow()
    {
        belt3.SetActive(true);
        usedBelt = true;
        AudioManager.instance.SoundSE("STAGE", 19);
    }

    /// <summary>
    /// These accessors give read-only access to the window and placement flags, which only this
    /// class changes.
    /// </summary>
    public bool CheckOpen()
    {
        return windowOpen;
    }
    public bool CheckUsedRope()
    {
        return usedRope;
    }
    public bool CheckUsedBelt()
    {
        return usedBelt;
    }
}
