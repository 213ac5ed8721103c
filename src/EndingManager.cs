/*
 * Runs the ending scene. Start loads the language's texts and fonts, plays a timed cutscene
 * through two chained coroutines, and asks the ad manager to prepare a promotion. The cutscene
 * ends by showing the exit button. Tapping it records the clear in PlayerPrefs, unlocks collection
 * entries and opens the app-suggestion panel. Closing that panel shows the promotion and, after a
 * short delay, swaps in the store-review panel, whose buttons either open the store page or return
 * to the stage-select scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

/// <summary>
/// Every scene object is a public field set in the inspector; nothing here is looked up by name, so
/// each one must be assigned in the scene.
/// </summary>
public class EndingManager : MonoBehaviour
{
    //画面上
    public GameObject background; //背景
    /// <summary>
    /// Only one ghost frame is visible at a time. The coroutines hide the current one before
    /// showing the next, in order from buka42 to buka46.
    /// </summary>
    public GameObject buka42, buka43, buka44, buka45, buka46; //お化け
    public GameObject bossB7, bossSerif; //ボス
    public GameObject game1, game2; //ゲーム機
    public Text serifText; //セリフ欄

    //お礼画面
    public GameObject exitBtn; //退出ボタン

    public GameObject appsPanel; //アプリ紹介パネル
    public Text appsText; //アプリ紹介テキスト

    public GameObject reviewPanel; //ストアレビューパネル
    public Text reviewText; //ストアレビューテキスト
    public GameObject yesBtn;
    public Text yesText;
    public GameObject noBtn;
    public Text noText;

    //外部アクセス用
    private string storeURL; //ストアURL
    /// <summary>
    /// Index into every localized array on ResourcesManager. Start sets it before CheckLanguage
    /// reads any of them.
    /// </summary>
    private int languageNo; //言語設定

    // Start is called before the first frame update
    void Start()
    {
        //BGM再生
        if(!AudioManager.pause) AudioManager.instance.ChangeBGM("end");

        //言語設定取得
        languageNo = ResourcesManager.instance.languageNo;

        //言語チェック
        CheckLanguage();

        //ストーリーモード
        StartCoroutine(BeforeMove());

        //プロモーション情報を取得
        AdManager.instance.RequestPromotion();
    }

    //言語に応じたテキストを設定
    private void CheckLanguage()
    {
        //セリフ
        serifText.text = ResourcesManager.instance.endText[languageNo];

        //アプリ紹介
        appsText.text = ResourcesManager.instance.appsSuggestText[languageNo];

        //ストアレビュー
        reviewText.text = ResourcesManager.instance.reviewText[languageNo];
        yesText.text = ResourcesManager.instance.yesText[languageNo];
        noText.text = ResourcesManager.instance.noText[languageNo];

        //フォントサイズ
        if (languageNo == 1) serifText.fontSize = 40; //フランス語だけサイズ調整

        //中国語・ハングルフォント
        else if (languageNo == 2 || languageNo == 3)
        {
            // Language numbers 2 and 3 share this font. Number 1 only shrinks the dialogue text,
            // and any other number keeps the scene's default fonts and sizes.
            Font zh = ResourcesManager.instance.zhFont;
            serifText.font = zh;
            
            appsText.font = zh;
            // Sizes differ by branch: the app text gets 45 here and 40 for language 4. In both
            // branches yesText becomes 50, while noText keeps its size.
            appsText.fontSize = 45;

            reviewText.font = zh;
            reviewText.fontSize = 45;

            yesText.font = zh;
            yesText.fontSize = 50;

            noText.font = zh;
        }
        else if (languageNo == 4)
        {
            Font ko = ResourcesManager.instance.koFont;
            serifText.font = ko;

            appsText.font = ko;
            appsText.fontSize = 40;

            reviewText.font = ko;
            reviewText.fontSize = 45;

            yesText.font = ko;
            yesText.fontSize = 50;

            noText.font = ko;
        }

        //URLを取得
        storeURL = ResourcesManager.instance.googlePlayURL;
    }

    //事前移動
    private IEnumerator BeforeMove()
    {
        //ゲーム機1をガタガタ
        AudioManager.instance.SoundSE("STAGE", 35);
        // Ten passes of two 0.4 second waits shake the first console for 8 seconds by switching
        // between two fixed local positions.
        for (int i=1; i<=10; i++)
        {
            game1.transform.localPosition = new Vector2(29f, -128f);
            yield return new WaitForSeconds(0.4f);
            game1.transform.localPosition = new Vector2(30f, -165f);
            yield return new WaitForSeconds(0.4f);
        }

        //ゲーム機1→ゲーム機2へ
        game1.SetActive(false);
        game2.SetActive(true);

        //ゲーム機2から出た煙
        AudioManager.instance.SoundSE("STAGE", 36);
        yield return new WaitForSeconds(1.0f);

        //お化け画像
        buka42.SetActive(false);
        buka43.SetActive(true);
        yield return new WaitForSeconds(2.5f);

        //背景を動かす
        game2.SetActive(false); buka43.SetActive(false); buka44.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 10);
        yield return new WaitForSeconds(1.5f);
        // The tween runs by itself for 2 seconds while the coroutine waits 2.5, so the pan is done
        // before AfterMove starts.
        LeanTween.moveLocal(background, new Vector3(180f, 0f, 0f), 2f);

        //後のセリフ
        yield return new WaitForSeconds(2.5f);
        // AfterMove is started as a new coroutine, not yielded on. It begins about 15.5 seconds
        // after Start: 8 + 1 + 2.5 + 1.5 + 2.5.
        StartCoroutine(AfterMove());
    }

    //事後移動
    private IEnumerator AfterMove()
    {
        //お化け登場→怖れる
        buka44.SetActive(false); buka45.SetActive(true);
        AudioManager.instance.SoundSE("STAGE", 3);
        yield return new WaitForSeconds(2.5f);

        //お化け転ける
        buka45.SetActive(false); buka46.SetActive(true);
        yield return new WaitForSeconds(2.5f);

        //後ろからボス登場
        bossSerif.SetActive(true);
        // The boss line shows for 3 seconds. The exit button appears 2 seconds after it hides,
        // about 10 seconds into AfterMove and 25.5 seconds after Start.
        yield return new WaitForSeconds(3f);
        bossSerif.SetActive(false);
        yield return new WaitForSeconds(2f);

        //終了ボタン表示
        exitBtn.SetActive(true);
        AudioManager.instance.SoundSE("SYSTEM", 0);
    }

    //戻るボタン
    public void TapExitBtn()
    {
        //ゲーム初クリアにつき解放(-25話)
        if (PlayerPrefs.GetInt("CLEAR", 0) < 24)
        {
            // CLEAR is only ever raised here. At 20 it becomes 24 and ITEM_NEW is set. At 24 or
            // more the block is skipped, so the flag and the analytics event fire only the first
            // time the ending is reached.
            PlayerPrefs.SetInt("CLEAR", 24);
            PlayerPrefs.SetInt("ITEM_NEW", 1);

            //アナリティクス
            AnalyticsEvent.Custom("userAction", new Dictionary<string, object>
                    {
                        { "Playing", "End" }
                    }
            );
        }

        //解放-24話
        ResourcesManager.instance.ItemCollectionManager(22);
        // These unlock calls sit outside the CLEAR check, so they run again on every tap.
        ResourcesManager.instance.PictureCollectionManager(30);
        ResourcesManager.instance.PictureCollectionManager(31);

        //SEを鳴らす
        AudioManager.instance.SoundSE("SYSTEM", 0);

        //アプリ紹介パネル表示
        appsPanel.SetActive(true);

        //Tenjinアクセス
        BaseTenjin instance = Tenjin.getInstance("YOUR_TENJIN_API_KEY");
        // Sends an all-clear event through the Tenjin SDK on every tap of the exit button, not
        // only the first.
        instance.SendEvent("all_clear");
    }

    //公式サイトを開く
    public void TapHpBtn()
    {
        Application.OpenURL(ResourcesManager.instance.eurekaURL);

        //アナリティクス(-23話)
        AnalyticsEvent.Custom("userAction", new Dictionary<string, object>
                    {
                        { "Playing", "HP" }
                    }
        );
    }

    //Twitter開く
    public void TapFollowBtn()
    {
        Application.OpenURL("https://twitter.com/sample_studio?lang=ja");

        //アナリティクス(-22話)
        AnalyticsEvent.Custom("userAction", new Dictionary<string, object>
                    {
                        { "Playing", "Twitter" }
                    }
        );
    }

    //アプリ紹介画面を閉じる
    public void TapAppsExit()
    {
        //プロモーション宣伝再生
        AdManager.instance.ShowPromotion();

        //再生終わるの待つ
        Invoke("AfterPromotion", 0.3f);
    }

    //プロモーション終了後
    private void AfterPromotion()
    {
        //ストアレビューパネル表示
        appsPanel.SetActive(false);
        // Runs only through the string-based Invoke in TapAppsExit, 0.3 seconds after the
        // promotion is requested. Renaming this method silently stops the review panel from
        // appearing. The app panel stays visible until this point.
        reviewPanel.SetActive(true);

        //SE
        AudioManager.instance.SoundSE("RESULT", 2);
    }

    //はいボタン
    public void TapYesBtn()
    {
        //ストアを開く
        Application.OpenURL(storeURL);
    }

    //隠すボタン
    public void TapNoBtn()
    {
        //セレクト画面へ
        SceneManager.LoadScene("StageSelect");

        //広告
        AdManager.instance.ShowBanner(true);

        //BGM
        if (!AudioManager.pause)
        {
            // Both audio calls are skipped while AudioManager.pause is set. The scene load and the
            // banner call run either way, and LoadScene finishes later in the frame, so these
            // lines still execute.
            AudioManager.instance.ChangeBGM("normal");
            AudioManager.instance.SoundSE("SYSTEM", 0);
        }
    }
}
