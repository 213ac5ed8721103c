/*
 * Plays a scripted cutscene with no player input, then loads the "Stage24a" scene. Start shows the
 * fade panel and launches a chain of coroutines: FadeControl, then BackMove, then BossMove, then
 * BossAway. Each coroutine starts the next one only after its own waits end, so the steps always
 * run in this fixed order. Every WaitForSeconds is at least as long as the LeanTween it follows,
 * so each animation finishes before the next step changes the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Stage24Manager : MonoBehaviour
{
    public GameObject fadePanel;
    //フェード
    public RectTransform fadeRect;

    public GameObject background;
    public GameObject buka40;
    public GameObject buka41;
    public GameObject boss28;
    public GameObject boss29;
    public GameObject boss30;
    public GameObject bossB2;
    public GameObject gori1;
    public Image door;
    public Sprite door2;


    void Start()
    {

        fadePanel.SetActive(true);
        //コルーチン開始
        StartCoroutine(FadeControl());

        // The BGM change is skipped while AudioManager.pause is true; the fade and the cutscene
        // run either way.
        if(AudioManager.pause==false)
        AudioManager.instance.ChangeBGM("no");

    }//void Start おわり

    IEnumerator FadeControl()
    {
        yield return new WaitForSeconds(1);
        // Tweens the panel's alpha to 0 over 2 seconds. The 2-second wait that follows lets the
        // fade finish before the panel is deactivated.
        LeanTween.alpha(fadeRect, 0, 2);
        yield return new WaitForSeconds(2);
        fadePanel.SetActive(false);

        //ゴリオスの演出開始
        StartCoroutine(BackMove());
    }


    IEnumerator BackMove()
    {

        // Scrolls the background to x = -360 over 5 seconds. The matching 5-second wait holds
        // BossMove back until the scroll has stopped.
        LeanTween.moveLocal(background, new Vector3(-360, 0, 0), 5);

        yield return new WaitForSeconds(5);

        StartCoroutine(BossMove());
    }//IEnumerator おわり

    IEnumerator BossMove()
    {
        //ドア開く
        door.sprite = door2;
        AudioManager.instance.SoundSE("STAGE", 12);

        yield return new WaitForSeconds(.5f);

        //ネズミが歩きながら登場
        boss28.SetActive(false);
        // boss28 and boss29 are alternate images of the same character, swapped by toggling their
        // active flags. BossMove lasts 14 seconds before it hands off to BossAway (0.5 + 0.5 + 2.5
        // + 0.5 + 2 + 3.5 + 1 + 3.5).
        boss29.SetActive(true);

        yield return new WaitForSeconds(.5f);

        //ぶか登場
        buka40.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 1);
        LeanTween.moveLocal(buka40, new Vector3(485, 119, 0), 1.5f);

        // The 2.5-second wait covers the 1.5-second slide plus a 1-second pause before buka40 is
        // swapped for buka41.
        yield return new WaitForSeconds(2.5f);

        //ぶかたおれる
        buka40.SetActive(false);
        buka41.SetActive(true);
        AudioManager.instance.SoundSE("RESULT", 0);

        yield return new WaitForSeconds(.5f);

        //ネズミが驚く
        LeanTween.moveLocal(buka41, new Vector3(875, 80, 0), 1.5f);

        yield return new WaitForSeconds(2);
        boss29.SetActive(false);
        boss28.SetActive(true);

        yield return new WaitForSeconds(3.5f);

        //ネズミが警戒
        boss28.SetActive(false);
        boss30.SetActive(true);

        yield return new WaitForSeconds(1);

        LeanTween.moveLocal(boss30, new Vector3(-140, -151, 0), 1f);

        yield return new WaitForSeconds(3.5f);

        //ネズミが捨て台詞
        StartCoroutine(BossAway());

    }//IEnumerator おわり

    IEnumerator BossAway()
    {
        bossB2.SetActive(true);
        AudioManager.instance.SoundSE("SYSTEM", 2);
        LeanTween.moveLocal(bossB2, new Vector3(900, -168, 0), 2);

        // bossB2 gets 2.5 seconds for its 2-second exit before gori1 appears; gori1 gets the same
        // timing before the scene loads.
        yield return new WaitForSeconds(2.5f);

        gori1.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 3);
        LeanTween.moveLocal(gori1, new Vector3(900, -33, 0), 2);

        yield return new WaitForSeconds(2.5f);

        //ゲーム開始

        SceneManager.LoadScene("Stage24a");
    }




}
