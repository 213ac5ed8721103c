/*
 * Runs the last scene of the chain, which leads to the Ending scene. It fades in and brings bossB2
 * in the same way as the middle scene. TapTrash swaps the trash image, and TapLight removes the
 * lights and records the item. LightToOta blocks input and runs three coroutines side by side:
 * GoriAway moves gori1, Otagei_Ota makes ota20 dance, and Otagei_Boss makes bossB6 dance and then
 * starts FadeControl(false), which fades out both audio and screen and loads Ending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Stage24cManager : MonoBehaviour
{
    GameObject prefabs;
    GameObject blockPanel;
    UIManager uiManager;

    public GameObject fadePanel;
    public RectTransform fadeRect;
    public GameObject bossB0, bossB2, bossB6;
    public GameObject gori1, ota2, ota20, trash1, trash2, lights;

    void Start()
    {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
        fadePanel.SetActive(true);
        StartCoroutine(FadeControl(true));
    }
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
            // This is started and not awaited, so the volume falls while the screen darkens.
            StartCoroutine(AudioFadeout());
            fadePanel.SetActive(true);
            LeanTween.alpha(fadeRect, 1f, 2f);
            yield return new WaitForSeconds(2f);
            SceneManager.LoadScene("Ending");
        }
    }

    IEnumerator AudioFadeout()
    {
        // While audio is paused the volume is left alone.
        if (AudioManager.pause == false)
        {
            float audioVolume = 1f;

            while (audioVolume > 0)
            {
                // audioVolume falls by deltaTime/3 each frame, 1 to 0 in about 3 seconds; the
                // Ending loads after 2, which ends the fade (and this object) at about a third.
                audioVolume -= Time.deltaTime / 3;
                AudioManager.audioSource.volume = audioVolume;
                yield return null;
            }
        }
    }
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

    public void TapTrash()
    {
        trash1.SetActive(false);
        trash2.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 31);
    }
    public void TapLight()
    {
        Destroy(lights);
        uiManager.OpenDialog(38);
        uiManager.NumberCheck(1);
        ResourcesManager.instance.ItemCollectionManager(21);
    }
    public void LightToOta()
    {
        // Nothing turns the panel back off; the scene ends by loading Ending.
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        ota2.SetActive(false);
        bossB0.SetActive(false);
        ota20.SetActive(true);
        bossB6.SetActive(true);
        StartCoroutine(GoriAway());
        StartCoroutine(Otagei_Ota());
        StartCoroutine(Otagei_Boss());
    }
    IEnumerator Otagei_Boss()
    {
        // Each pass takes 0.8 s, so five passes take 4 s. bossB2 appears at 4 s, FadeControl
        // starts at 6.5 s, and Ending loads near 9.5 s.
        for (int i = 0; i < 5; i++)
        {
            LeanTween.moveLocal(bossB6, new Vector3(-438f, 48f, 0f), .3f);
            yield return new WaitForSeconds(.3f);
            bossB6.transform.localScale = new Vector2(-1f, 1f);
            yield return new WaitForSeconds(.1f);
            LeanTween.moveLocal(bossB6, new Vector3(-570f, 48f, 0f), .3f);
            yield return new WaitForSeconds(.3f);
            bossB6.transform.localScale = new Vector2(1f, 1f);
            yield return new WaitForSeconds(.1f);
        }
        bossB6.SetActive(false);
        bossB2.SetActive(true);
        bossB2.transform.localScale = new Vector2(1f, 1f);
        yield return new WaitForSeconds(1f);
        AudioManager.instance.SoundSE("SYSTEM", 2);
        LeanTween.moveLocal(bossB2, new Vector3(-1500f, -63f, 0f), 2.0f);
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(FadeControl(false));
    }
    IEnumerator Otagei_Ota()
    {
        // Nine passes of 0.8 s take 7.2 s, with two sounds per pass, so ota keeps dancing after
        // the boss has left at 4 s.
        for (int i = 0; i < 9; i++)
        {
            LeanTween.moveLocal(ota20, new Vector3(-151f, 45f, 0f), .3f);
            yield return new WaitForSeconds(.3f);
            ota20.transform.localScale = new Vector2(-1f, 1f);
            yield return new WaitForSeconds(.1f);
            AudioManager.instance.SoundSE("STAGE", 1);
            LeanTween.moveLocal(ota20, new Vector3(-283f, 45f, 0f), .3f);
            yield return new WaitForSeconds(.3f);
            ota20.transform.localScale = new Vector2(1f, 1f);
            yield return new WaitForSeconds(.1f);
            AudioManager.instance.SoundSE("STAGE", 1);
        }
    }
    /// <summary>
    /// gori1 moves from 0.5 s to 3.5 s after the start; no other coroutine waits for this one.
    /// </summary>
    IEnumerator GoriAway()
    {
        gori1.SetActive(true);
        yield return new WaitForSeconds(.5f);
        LeanTween.moveLocal(gori1, new Vector3(237f, 28f, 0f), 3f);
        yield return new WaitForSeconds(3.5f);
    }
    
}
