/*
 * Plays the opening story as three chained coroutines: a background pan, imagined scenes with
 * alternating sweat, then close-ups and a sliding comic, after which the next arrow is shown. The
 * FirstOpen value in PlayerPrefs decides two things: whether the arrow is visible from the start,
 * and where it leads. First-time players go to Stage1 and returning ones to stage select. Tapping
 * the arrow sets the value to 1.
 */
using System.Collections; using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OpeningManager : MonoBehaviour
{
    //画像
    public GameObject background; //背景画像
    public GameObject nextBtn; //次への矢印
    public GameObject buka48, buka49, buka59; //登場するおばけ
    public GameObject boss31, boss32, boss33; //ボス
    public GameObject comic, mens; //漫画
    public GameObject imagine1, imagine2, imagine3; //想像
    public GameObject sweat1, sweat2; //汗

    //最初にオープンしているか
    private int opend;

    // Start is called before the first frame update
    void Start()
    {
        //最初開いているか
        opend = PlayerPrefs.GetInt("FirstOpen");
        // Only exactly 1 counts as already seen. A missing key reads 0, which keeps the arrow
        // hidden until the story finishes.
        if(opend == 1)
        {
            nextBtn.SetActive(true);
        }
        else
        {
            nextBtn.SetActive(false);
        }

        //ストーリー
        StartCoroutine(BackMove());
    }

    //背景演出
    private IEnumerator BackMove()
    {
        // The 8 second pan gets an 8.5 second wait, so it has stopped before the boss frame
        // changes.
        LeanTween.moveLocal(background, new Vector3(-360f, 0f, 0f), 8f);
        yield return new WaitForSeconds(8.5f);
        boss31.SetActive(false);
        boss32.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 0);
        yield return new WaitForSeconds(1.5f);

        //想像
        StartCoroutine(Imagine());
    }

    //想像
    private IEnumerator Imagine()
    {
        //想像を順に表示
        imagine1.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 32);
        yield return new WaitForSeconds(0.5f);
        imagine2.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 32);
        yield return new WaitForSeconds(0.5f);
        imagine3.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 32);

        //汗を切り替え
        for (int i = 0; i < 4; i++)
        {
            // Four passes of two 0.4 second frames swap the sweat images for 3.2 seconds. The
            // sound plays once, during the first pass.
            sweat1.SetActive(true);
            sweat2.SetActive(false);
            yield return new WaitForSeconds(0.4f);
            if (i == 0)
                AudioManager.instance.SoundSE("RESULT", 7);
            sweat1.SetActive(false);
            sweat2.SetActive(true);
            yield return new WaitForSeconds(0.4f);
        }

        //想像を消す
        imagine1.SetActive(false);
        imagine2.SetActive(false);
        imagine3.SetActive(false);

        //想像の後
        StartCoroutine(AfterImagine());
    }

    //想像の後
    private IEnumerator AfterImagine()
    {
        yield return new WaitForSeconds(1f);

        //海シーン
        buka48.SetActive(false);
        buka59.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 1);
        yield return new WaitForSeconds(1.5f);

        //顔アップ
        buka59.SetActive(false); boss32.SetActive(false);
        buka49.SetActive(true); boss33.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 33);
        yield return new WaitForSeconds(1f);
        buka49.SetActive(false); boss33.SetActive(false);

        //漫画登場
        comic.SetActive(true); mens.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        //漫画男スライド
        AudioManager.instance.SoundSE("STAGE", 34);
        LeanTween.moveLocal(mens, new Vector3(1291f, -101f, 0f), 2f);
        // This runs about 6.5 seconds into AfterImagine, roughly 20.7 seconds after Start. The
        // arrow is switched on only if Start left it hidden.
        yield return new WaitForSeconds(2.5f);
                
        //ボタン表示
        if (nextBtn.activeSelf==false)
            nextBtn.SetActive(true);
    }

    //次へボタンをおした
    public void TapNextBtn()
    {
        //SE
        AudioManager.instance.SoundSE("SYSTEM", 0);

        //最初のシーンを開こうとしているとき→Stage1
        //最初でないとき→StageSelect
        if(opend == 0)
        {
            SceneManager.LoadScene("Stage1");
        }
        else
        {
            SceneManager.LoadScene("StageSelect");
        }

        // The write happens after LoadScene, whose load completes later in the frame. opend was
        // read once in Start, so the destination uses the value from when the scene opened.
        PlayerPrefs.SetInt("FirstOpen", 1);
    }
}
