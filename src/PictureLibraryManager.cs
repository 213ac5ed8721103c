/*
 * Shows the photo album. Start loads localized header text, hint texts and fonts. LoadDatabase
 * reads the language's album asset as 32 photo rows followed by 10 hint rows, and RefreshThumbnail
 * locks photos not yet owned. Tapping an owned photo opens a dialog with its description and the
 * sprite chosen by the row's index field. Tapping a hint key opens a panel with the matching hint
 * row. That panel's button plays a rewarded ad, or shows an error when offline. ReturnReward and
 * OpenCantLoad are public entry points that hide the button or show a load error.
 */
using System.Collections; using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PictureLibraryManager : MonoBehaviour
{
    //言語
    private int languageNo;

    //画面上
    public GameObject dialogPanel; //サムネ表示パネル
    public Image pictureImage; //サムネ表示パネルのアイテム表示サムネ
    public Text pictureStatusText; //サムネ表示パネルの詳細テキスト
    public Image[] thumbnails; //サムネボタンのイメージ配列
    public Sprite noGet; //サムネ未取得時の画像
    public Text headerText; //見出しテキスト

    //ヒント表示
    public GameObject hintPanel; //ヒント略語暗号表示パネル
    public Text hintLogText; //暗号
    public GameObject viewHintBtn; //広告再生後表示
    public Image viewHintBtn_img; //ボタン
    public Text hintFrameText; //ボタンテキスト

    //エラー
    public GameObject errorPanel; //エラー表示パネル
    public Text errorText; //エラーテキスト

    //データベース
    private TextAsset textFile; //置き場所
    List<string[]> pictureDatabase = new List<string[]>(); //データベース
    List<string[]> hintKeyDatabase = new List<string[]>(); //データベース

    //写真
    public Sprite[] pictures; //写真配列

    // Start is called before the first frame update
    void Start()
    {
        //言語設定で見る写真の変化あり
        languageNo = ResourcesManager.instance.languageNo;
        //ヒント画像解放ボタン
        viewHintBtn_img.sprite = ResourcesManager.instance.viewHint_album[languageNo];
        //見出しテキスト変更
        headerText.text = ResourcesManager.instance.headerText_picLib[languageNo];
        //ヒント解放ボタンテキスト変更
        hintFrameText.text = ResourcesManager.instance.hintFrameText_picLib[languageNo];

        //フォント変更(フランス語、中国語・ハングル)
        if (languageNo == 1) //フランス語
        {
            //ヒント画像
            hintLogText.fontSize = 85;
        }
        else if (languageNo == 2 || languageNo == 3) //中国語
        {
            //フォント
            Font zh = ResourcesManager.instance.zhFont;
            headerText.font = zh;
            //アイテムダイアログ
            pictureStatusText.font = zh;
            //ヒント画像
            hintLogText.font = zh;
            hintFrameText.font = zh;
            errorText.font = zh;
        }
        else if (languageNo == 4) //ハングル
        {
            //フォント
            Font ko = ResourcesManager.instance.koFont;
            headerText.font = ko;
            //アイテムダイアログ
            pictureStatusText.font = ko;
            //ヒント画像
            hintLogText.font = ko;
            hintFrameText.font = ko;
            errorText.font = ko;
        }

        //開始時の処理
        LoadDatabase();
    }

    //ロード処理
    private void LoadDatabase()
    {
        //ファイルを読み込む
        textFile = ResourcesManager.instance.albumDatabase[languageNo];

        //データベースへ格納
        StringReader reader = new StringReader(textFile.text);

        //数枚
        for (int picture = 1; picture <= 32; picture++)
        {
            string line = reader.ReadLine(); //１行読み込み
            string[] values = line.Split(';'); //テキストを分割する
            pictureDatabase.Add(values); //データベースに追加
        }

        //さらにに数個
        for (int key = 33; key <= 42; key++)
        {
            string line = reader.ReadLine(); //１行読み込み
            string[] values = line.Split(';'); //テキストを分割する
            hintKeyDatabase.Add(values); //データベースに追加 
        }

        //ボタン画像更新
        RefreshThumbnail();
    }

    //ボタン画像更新
    private void RefreshThumbnail()
    {
        //配列
        int[] getPictureNos = new int[32];

        //取得状況を確認
        for (int num = 0; num < 32; num++)
        {
            // A missing key defaults to 0 and counts as not owned. Owned photos keep the thumbnail
            // and trigger they have in the scene.
            getPictureNos[num] = PlayerPrefs.GetInt("PICTURE" + num, 0);
            //写真
            if (getPictureNos[num] == 0)
            {
                //該当写真のボタンは開かれないようしてサムネ変える処理
                thumbnails[num].GetComponent<EventTrigger>().enabled = false;
                thumbnails[num].sprite = noGet;

                //未取得かつ、Hintキーアイコン表示を持っているとき
                if (thumbnails[num].tag == "haveHintKey")
                {
                    // Transform.Find looks among this thumbnail's children by name. Only
                    // thumbnails tagged haveHintKey are expected to carry a HintKey child, and it
                    // is shown only while the photo is locked.
                    GameObject hintKeyIcon = thumbnails[num].transform.Find("HintKey").gameObject;
                    hintKeyIcon.SetActive(true);
                }
            }
        }
    }

    //写真サムネをおしたとき
    public void TapThumbnail(int pictureID)
    {
        //パネル表示
        dialogPanel.SetActive(true);

        //データベースから該当アイテム情報を取る
        string tempStatus = pictureDatabase[pictureID][0]; //詳細
        string tempNo = pictureDatabase[pictureID][1]; //"Pictures"の配列番号
        // For a row such as "Sunset;7", the dialog shows pictures[7]. The number must be a valid
        // index into pictures.
        int getPictureNo = int.Parse(tempNo);

        //Dialogで開く
        OpenItem(tempStatus, getPictureNo);

        //SE
        AudioManager.instance.SoundSE("SYSTEM", 1);
    }

    //ダイアログオープン
    private void OpenItem(string statusText, int pictureNo)
    {
        //ダイアログ情報を入力
        pictureStatusText.text = statusText;
        pictureImage.sprite = pictures[pictureNo];
    }

    //ヒント表示からもどる
    public void TapCancelBtn()
    {
        //ヒント表示パネルを閉じる
        hintPanel.SetActive(false);
    }

    //OKボタン
    public void TapOkBtn()
    {
        //パネルを閉じる
        dialogPanel.SetActive(false);
        AudioManager.instance.SoundSE("SYSTEM", 0);
    }

    //戻るボタン
    public void TapReturnBtn()
    {
        //マップに戻る
        SceneManager.LoadScene("StageSelect");
        AudioManager.instance.SoundSE("SYSTEM", 3);
    }

    //Hint表示ボタンをおしたとき
    public void TapHintKey(int keyID)
    {
        //ヒント略語暗号表示パネル開く
        hintPanel.SetActive(true);
        // Each opening re-shows viewHintBtn, so after a reward the button stays hidden only until
        // another hint key is tapped. The text then comes from hintKeyDatabase[keyID - 1], so
        // keyID runs from 1 to 10.
        AudioManager.instance.SoundSE("SYSTEM", 0);

        //ViewHintBtnが非表示なら表示する
        if (viewHintBtn.activeSelf==false)
            viewHintBtn.SetActive(true);

        //データベースから該当アイテム情報を取る
        string hintKey = hintKeyDatabase[keyID - 1][0]; //暗号文

        //表示
        hintLogText.text = hintKey;
    }

    //広告再生ボタン
    public void TapViewHintBtn()
    {
        // Only the device's network state is checked. When it reports no connection the ad is
        // never requested and the cantCaution text is shown instead.
        if(Application.internetReachability==NetworkReachability.NotReachable)
        {
            //エラーパネル表示
            errorPanel.SetActive(true);
            errorText.text = ResourcesManager.instance.cantCaution[languageNo];
        }
        else
        {
            //広告再生
            AdManager.instance.ShowRewardedVideo("picture");
        }
    }

    ///<summary>
    ///報酬を受け取った時
    ///</summary>
    public void ReturnReward()
    {
        //見ると表示切替
        viewHintBtn.SetActive(false);
    }

    //広告読み込みエラーで再生失敗
    public void OpenCantLoad()
    {
        //エラーパネル表示
        errorPanel.SetActive(true);
        // Uses the same error panel as the offline case but with the cantLoad text.
        // TapErrorPanelOK closes it either way.
        errorText.text = ResourcesManager.instance.cantLoad[languageNo];
    }

    //エラーのOKボタン
    public void TapErrorPanelOK()
    {
        //エラーパネルを閉じる
        errorPanel.SetActive(false);
        AudioManager.instance.SoundSE("SYSTEM", 0);
    }
}
