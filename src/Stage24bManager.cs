/*
 * Runs the middle scene of the chain. Start shows item1 and the fade panel, then FadeControl(true)
 * waits 1 s, fades the panel out over 2 s and hides it before StageAwake animates bossB2 in and
 * swaps it for bossB0. TapYan leads through GoriStop to StageOut. BoardToPoint leads through
 * GoriAway to FadeControl(false), which fades back to opaque and loads Stage24c.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Stage24bManager : MonoBehaviour
{
    GameObject prefabs;
    GameObject blockPanel;
    UIManager uiManager;

    public GameObject fadePanel;
    public RectTransform fadeRect;
    public GameObject bossB0, bossB2, bossB4, bossB5, item1;
    public GameObject gori1, gori5;

    void Start()
    {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
        item1.SetActive(true);
        fadePanel.SetActive(true);
        StartCoroutine(FadeControl(true));
    }
    /// <summary>
    /// The open flag picks the direction, and both directions first wait 1 s.
    /// </summary>
    IEnumerator FadeControl(bool open)
    {
        yield return new WaitForSeconds(1f);
        if (open)
        {
            LeanTween.alpha(fadeRect, 0f, 2f);
            yield return new WaitForSeconds(2f);
            fadePanel.SetActive(false);
            StartCoroutine(StageAwake());
        }
        else
        {
            fadePanel.SetActive(true);
            LeanTween.alpha(fadeRect, 1f, 2f);
            yield return new WaitForSeconds(2f);
            SceneManager.LoadScene("Stage24c");
        }
    }
    /// <summary>
    /// Input stays blocked for the 1.5 s entrance.
    /// </summary>
    IEnumerator StageAwake()
    {
        blockPanel.SetActive(true);
        AudioManager.instance.SoundSE("SYSTEM", 2);
        LeanTween.moveLocal(bossB2, new Vector3(-500f, -63f, 0f), 1.0f);
        yield return new WaitForSeconds(1.5f);
        bossB2.SetActive(false);
        bossB0.SetActive(true);
        blockPanel.SetActive(false);
    }

    //脱出
    public void TapYan()
    {
        bossB0.SetActive(false);
        bossB4.SetActive(true);
        StartCoroutine(GoriStop());
        AudioManager.instance.SoundSE("STAGE", 4);
    }
    IEnumerator GoriStop()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();

        gori1.SetActive(true);
        LeanTween.moveLocal(gori1, new Vector3(-363f, -41f, 0f), 2f);
        yield return new WaitForSeconds(2.5f);
        gori1.SetActive(false);
        gori5.SetActive(true);

        AudioManager.instance.SoundSE("STAGE", 3);
        yield return new WaitForSeconds(.5f);
        uiManager.StageOut(12);
        if(AudioManager.pause == false)
        {
            AudioManager.instance.ChangeBGM("no");
            AudioManager.instance.SoundSE("RESULT", 7);
        }
    }
    public void BoardToPoint()
    {
        bossB0.SetActive(false);
        bossB5.SetActive(true);
        StartCoroutine(GoriAway());
        AudioManager.instance.SoundSE("STAGE", 9);
    }
    IEnumerator GoriAway()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        gori1.SetActive(true);
        // moveLocal tweens from the current position, so gori1 is reset to its start point first.
        gori1.transform.localPosition = new Vector2(-363f, -41f);
        LeanTween.moveLocal(gori1, new Vector3(1137f, -41f, 0f), 3f);
        yield return new WaitForSeconds(3.5f);
        bossB5.SetActive(false);
        bossB2.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 1);
        // StageAwake left bossB2 at -500, so it is placed at 300 before walking to -700.
        bossB2.transform.localPosition = new Vector2(300f, -63f);
        bossB2.transform.localScale = new Vector2(1f, 1f);
        yield return new WaitForSeconds(1f);
        AudioManager.instance.SoundSE("SYSTEM", 2);
        LeanTween.moveLocal(bossB2, new Vector3(-700f, -63f, 0f), 2.0f);
        yield return new WaitForSeconds(1.5f);
        // Stage24c loads about 9 s after the tap: 6 s here, then 1 s and 2 s inside FadeControl.
        StartCoroutine(FadeControl(false));
    }

}
