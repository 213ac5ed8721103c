/*
 * Runs a stage in which coins go to three stores or to ota. Each choice starts an Invoke or
 * coroutine that blocks input and plays a timed sequence. FixedUpdate polls three conditions:
 * getTabaco together with item2, the UIManager move-back count reaching 2, and, once OtaMove has
 * finished, MoveBackLeft_23. bukaShot, which is set 1 s after CoinToStore1, decides how BearGet
 * ends. It ends in StageOut when the flag is set and in Clear otherwise, and Clear records
 * progress in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Stage23Manager : MonoBehaviour
{
    GameObject prefabs;
    GameObject blockPanel;
    UIManager uiManager;
    int thisStageNo = 23;
    /// <summary>
    /// This is set only by OtaSetting and is read through OtaCheck.
    /// </summary>
    bool otaLost;
    bool getTabaco;
    bool bukaShot;
    /// <summary>
    /// This starts true so that polling begins at once; it is cleared when the count equals 2, so
    /// OtaSetting runs only once.
    /// </summary>
    bool checkMoveBack = true;
    bool otaRetry;

    public GameObject buka0, buka2, buka3;
    public GameObject buka6, buka7, buka39;
    public GameObject boss23, boss25, boss26, boss27;
    public GameObject man4, man5, ota15, ota16, ota17, ota18, gori1;
    public GameObject bullet, okonomi, bear;
    public GameObject item1, item2;

    void Start()
    {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
        item1.SetActive(true);
        ResourcesManager.instance.ItemCollectionManager(19);
    }

    void FixedUpdate()
    {
        // Both conditions are needed, and getTabaco is reset in the same step, so this sequence
        // and the Out call 1.3 s later run only once.
        if (getTabaco && item2.activeSelf)
        {
            buka6.SetActive(false);
            buka7.SetActive(true);
            gori1.SetActive(true);
            LeanTween.moveLocal(gori1, new Vector3(230f, 78f, 0f), .8f);
            AudioManager.instance.SoundSE("STAGE", 3);
            Invoke("Out", 1.3f);
            getTabaco = false;
        }

        if (checkMoveBack)
        {
            if (uiManager.MoveBackCount_23() == 2)
            {
                checkMoveBack = false;
                OtaSetting();
            }
        }

        if (otaRetry)
        {
            // This is armed by OtaMove and disarmed as soon as BearGet starts, so one retry starts
            // one run.
            if (uiManager.MoveBackLeft_23())
            {
                StartCoroutine(BearGet());
                otaRetry = false;
            }
        }
    }

    void OtaSetting()
    {
        ota17.SetActive(false);
        ota15.SetActive(true);
        otaLost = true;
    }

    void Clear()
    {
        uiManager.StageClear(1);
        AudioManager.instance.SoundSE("RESULT", 0);
        ResourcesManager.instance.PictureCollectionManager(29);
        if (PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
        {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }
    void Out()
    {
        uiManager.StageOut(8);
        AudioManager.instance.SoundSE("RESULT", 2);
    }

    public void TapBear()
    {
        // Taps do nothing until BukaShot has set the flag, which happens 1 s after CoinToStore1.
        if (bukaShot)
        {
            // The block panel stops another tap from starting a second shot.
            blockPanel.SetActive(true);
            StartCoroutine(BearGet());
        }
    }
    /// <summary>
    /// There are two entries: from the otaRetry poll, with bukaShot false, the panel and BtnsFalse
    /// come here after delays; from TapBear, with bukaShot true, the panel is already on and
    /// BtnsFalse is skipped.
    /// </summary>
    IEnumerator BearGet()
    {
        //最初の一回のみ
        if (bukaShot == false)
        {
            yield return new WaitForSeconds(.3f);
            blockPanel.SetActive(true);
            yield return new WaitForSeconds(.7f);
            uiManager.BtnsFalse();
        }

        // On the first-run path the bullet appears 1 s after start, and the ending is chosen 3 s
        // after that.
        bullet.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 30);
        yield return new WaitForSeconds(.5f);
        bullet.SetActive(false);
        bear.transform.localRotation = Quaternion.Euler(0f, 0f, 80f);
        bear.transform.localPosition = new Vector2(-521f, 89f);
        AudioManager.instance.SoundSE("STAGE", 4);
        yield return new WaitForSeconds(1.5f);
        boss23.SetActive(false);
        boss27.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 37);
        yield return new WaitForSeconds(1f);

        // After a shop shot the stage is lost; otherwise ota takes over and Clear runs 2.7 s
        // later, after waits of 0.3 s, 1.2 s and 1.2 s.
        if (bukaShot)
        {
            uiManager.StageOut(11);
            AudioManager.instance.SoundSE("RESULT", 2);
        }
        else
        {
            bear.SetActive(false);
            boss27.SetActive(false);
            ota17.SetActive(false);
            ota18.SetActive(true);
            buka0.SetActive(false);
            buka2.SetActive(true);
            AudioManager.instance.SoundSE("STAGE", 1);
            yield return new WaitForSeconds(.3f);
            LeanTween.moveLocal(ota18, new Vector3(-80f, -25f, 0f), 1.5f);
            yield return new WaitForSeconds(1.2f);
            AudioManager.instance.SoundSE("STAGE", 2);
            LeanTween.moveLocal(buka2, new Vector3(-1150f, -142f, 0f), 1.0f);
            yield return new WaitForSeconds(1.2f);
            Clear();
        }
    }

    public void CoinToStore1()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        AudioManager.instance.SoundSE("STAGE", 27);
        buka0.SetActive(false);
        buka6.SetActive(true);
        buka6.transform.localPosition = new Vector2(-345f, 118f);

        // BukaShot is called by name after 1 s, and it turns the block panel back off so the bear
        // can be tapped.
        Invoke("BukaShot", 1f);
    }
    void BukaShot()
    {
        buka6.SetActive(false);
        buka39.SetActive(true);
        bukaShot = true;
        blockPanel.SetActive(false);
    }

    public void CoinToStore2()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        buka0.SetActive(false);
        buka6.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 27);
        buka6.transform.localPosition = new Vector2(163f, 110f);
        // Okonomi reaches StageOut(1) 3.5 s after this call, and input stays blocked throughout.
        StartCoroutine(Okonomi());
    }
    IEnumerator Okonomi()
    {
        yield return new WaitForSeconds(1f);
        buka6.SetActive(false);
        buka3.SetActive(true);
        man4.SetActive(false);
        man5.SetActive(true);
        okonomi.SetActive(true);
        boss25.SetActive(true);
        LeanTween.moveLocal(boss25, new Vector3(100f, 79f, 0f), 1.5f);
        yield return new WaitForSeconds(2f);
        boss25.SetActive(false);
        boss26.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 3);
        yield return new WaitForSeconds(.5f);
        uiManager.StageOut(1);
        AudioManager.instance.SoundSE("RESULT", 2);
    }

    public void CoinToStore3()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        AudioManager.instance.SoundSE("STAGE", 27);
        buka0.SetActive(false);
        buka6.SetActive(true);
        buka6.transform.localPosition = new Vector2(539f, -40f);

        // GetTabaco releases input after 1 s and sets the flag; FixedUpdate then waits until item2
        // is active.
        Invoke("GetTabaco", 1f);
    }
    void GetTabaco()
    {
        blockPanel.SetActive(false);
        uiManager.OpenDialog(34);
        uiManager.NumberCheck(2);
        getTabaco = true;
        ResourcesManager.instance.ItemCollectionManager(18);
    }

    /// <summary>
    /// Unlike the store handlers, this one leaves the other buttons alone; OtaMove unblocks input
    /// after 4 s and puts buka0 back.
    /// </summary>
    public void CoinToOta()
    {
        blockPanel.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 27);
        buka0.SetActive(false);
        buka6.SetActive(true);
        buka6.transform.localPosition = new Vector2(309f, -154f);
        StartCoroutine(OtaMove());
    }
    IEnumerator OtaMove()
    {
        yield return new WaitForSeconds(1.5f);
        ota15.SetActive(false);
        ota16.SetActive(true);
        AudioManager.instance.SoundSE("RESULT", 0);
        yield return new WaitForSeconds(.5f);
        LeanTween.moveLocal(ota16, new Vector3(-140f, -51f, 0f), 1.5f);
        yield return new WaitForSeconds(2f);
        ota16.SetActive(false);
        ota17.SetActive(true);
        buka6.SetActive(false);
        buka0.SetActive(true);
        blockPanel.SetActive(false);
        // This arms the FixedUpdate poll that can start BearGet.
        otaRetry = true;
    }
    
    public bool OtaCheck()
    {
        return otaLost;
    }
}
