/*
 * Runs stage 9. Update moves changeTimer through a 6 s cycle: for 3 s it shows yanA5 (yanA7 once
 * UniformToYan has run), for the next 3 s yanA6 (or yanA8), and then it resets. clearPoint becomes
 * true only in the second half of the uniform cycle. TapYan reads clearPoint to choose BossAway,
 * which ends in Clear, or BossStop, which ends in StageOut(1). Update also watches getBook
 * together with item1 to start GoriStop. TapBar leads to BossStop in every case.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class Stage9Manager : MonoBehaviour
{
    private GameObject prefabs;
    private GameObject blockPanel;
    private UIManager uiManager;
    public GameObject boss1;
    public GameObject boss2;
    public GameObject buka0;
    public GameObject buka2;
    public GameObject buka7;
    public GameObject buka10;
    public GameObject buka12;
    public GameObject yanA5;
    public GameObject yanA6;
    public GameObject yanA7;
    public GameObject yanA8;
    public GameObject gori1;
    public GameObject book;
    public GameObject uniform;
    public GameObject item1;
    /// <summary>
    /// Set by TapBook and cleared by Update as soon as GoriStop starts, so each pickup starts the
    /// coroutine once.
    /// </summary>
    bool getBook = false;
    bool usedUniform = false;
    bool clearPoint = false;
    /// <summary>
    /// Set by TapYan to freeze the timer, and so the sprite and clearPoint. Only the uniform
    /// branches check it.
    /// </summary>
    bool changeFix = false;
    /// <summary>
    /// Counts seconds, advanced by Time.deltaTime each frame.
    /// </summary>
    float changeTimer = 0f;
    int thisStageNo = 9;

    void Start()
    {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
    }

    void Update()
    {
        // Example: at 2.9 s yanA5 shows; a 0.2 s frame takes the timer to 3.1, and the next frame
        // shows yanA6. When the timer passes 6, that frame only resets it to 0, and yanA5 returns
        // on the frame after.
        if(usedUniform == false && changeTimer < 3f)
        {
            yanA5.SetActive(true);
            yanA6.SetActive(false);
            changeTimer += 1f * Time.deltaTime;
        }
        else if(usedUniform == false && changeTimer >= 3f && changeTimer < 6f)
        {
            yanA5.SetActive(false);
            yanA6.SetActive(true);
            changeTimer += 1f * Time.deltaTime;
        }
        else if(usedUniform == false && changeTimer >= 6f)
        {
            changeTimer = 0f;
        }
        // UniformToYan does not reset the timer, so the uniform cycle picks up at the current
        // phase. At 4 s, for example, yanA8 shows and clearPoint turns true on the next frame.
        if(usedUniform == true && changeTimer < 3f)
        {
            yanA7.SetActive(true);
            yanA8.SetActive(false);
            clearPoint = false;
            if(changeFix == false)
            {
                changeTimer += 1f * Time.deltaTime;
            }            
        }
        else if(usedUniform == true && changeTimer >= 3f && changeTimer < 6f)
        {
            yanA7.SetActive(false);
            yanA8.SetActive(true);
            // On the reset frame clearPoint keeps this value until the next frame sets it false.
            clearPoint = true;
            if(changeFix == false)
            {
                changeTimer += 1f * Time.deltaTime;
            }            
        }
        else if(usedUniform == true && changeTimer >= 6f)
        {
            changeTimer = 0f;
        }
        // Needs both the book pickup and an active item1; getBook is cleared right away so
        // GoriStop is not started again each frame.
        if(getBook == true && item1.activeSelf == true)
        {
            buka0.SetActive(false);
            buka7.SetActive(true);
            gori1.SetActive(true);
            StartCoroutine(GoriStop());
            getBook = false;
        }
    }

    void Clear()
    {
        uiManager.StageClear(1);
        AudioManager.instance.SoundSE("RESULT", 0);
        if(PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
        {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }

    IEnumerator BossAway()
    {
        boss1.SetActive(true);
        LeanTween.moveLocal(boss1, new Vector3(830f, -89f, 0f), 3f);
        yield return new WaitForSeconds(3f);
        buka10.SetActive(false);
        buka2.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 1);
        yield return new WaitForSeconds(1.5f);
        AudioManager.instance.SoundSE("STAGE", 2);
        LeanTween.moveLocal(buka2, new Vector3(-492f, 27f, 0f), 1f);
        yield return new WaitForSeconds(1f);
        Clear();
    }

    IEnumerator BossStop()
    {
        boss1.SetActive(true);
        LeanTween.moveLocal(boss1, new Vector3(330f, -89f, 0f), 2f);
        yield return new WaitForSeconds(2.5f);
        boss1.SetActive(false);
        boss2.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 0);
        yield return new WaitForSeconds(1f);
        uiManager.StageOut(1);
        AudioManager.instance.SoundSE("RESULT", 2);
    }

    IEnumerator GoriStop()
    {
        // blockPanel goes on first, and StageOut(5) follows 1.3 s later, 0.5 s after gori1
        // finishes moving.
        blockPanel.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 3);
        LeanTween.moveLocal(gori1, new Vector3(-450f, 61f, 0f), 0.8f);
        yield return new WaitForSeconds(1.3f);
        uiManager.StageOut(5);
        AudioManager.instance.SoundSE("RESULT", 2);
    }

    public void TapYan()    //やんちゃ男
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        buka0.SetActive(false);
        buka10.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 4);
        // clearPoint is false before the uniform is used, so tapping then leads to BossStop.
        if(clearPoint == true)
        {
            // Freezes the sprite cycle in both branches, so the shown sprite and clearPoint stay
            // fixed while the sequence plays.
            changeFix = true;
            StartCoroutine(BossAway());
        }
        else
        {
            changeFix = true;
            StartCoroutine(BossStop());
        }
    }

    public void TapBar()
    {
        blockPanel.SetActive(true);
        buka0.SetActive(false);
        buka12.SetActive(true);
        StartCoroutine(BossStop());
        AudioManager.instance.SoundSE("STAGE", 4);
    }

    public void TapBook()   //本
    {
        Destroy(book);
        uiManager.OpenDialog(10);
        uiManager.NumberCheck(1);
        getBook = true;
        ResourcesManager.instance.ItemCollectionManager(6);
    }

    /// <summary>
    /// Removes the pickup and opens dialog 11; the cycle switches to the uniform sprites only when
    /// UniformToYan runs.
    /// </summary>
    public void TapUniform()    //制服
    {
        Destroy(uniform);
        uiManager.OpenDialog(11);
        uiManager.NumberCheck(2);
    }

    public void UniformToYan()
    {
        // Hides both pre-uniform sprites, which Update no longer touches once usedUniform is true.
        yanA5.SetActive(false);
        yanA6.SetActive(false);
        usedUniform = true;
        AudioManager.instance.SoundSE("STAGE", 9);
    }
}
