/*
 * Shows the item collection screen. Start applies the language's header and dialog fonts.
 * LoadDatabase then splits that language's item text asset into semicolon-separated rows, and
 * RefreshThumbnail replaces each unowned item's button image and disables its tap. Tapping an
 * owned item fills the dialog with its row's name and description, plus the dialogItem sprite
 * whose index is the row's third field. The OK button closes the dialog and the return button goes
 * back to stage select.
 */
using System.Collections; using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemLibraryManager : MonoBehaviour
{
    //言語
    private int languageNo;

    //画面上
    public Text headerText; //見出しテキスト
    public GameObject dialogPanel; //アイテム表示パネル
    public Text itemNameText; //アイテム表示パネルのアイテム名表示テキスト
    public Image itemImage; //アイテム表示パネルのアイテム表示画像
    public Text itemStatusText; //アイテム表示パネルの詳細テキスト
    public Image[] thumbnails; //アイテムボタンのイメージ配列
    public Sprite noGet; //未取得時の画像

    //データベース
    private string fileName; private TextAsset textFile; //置き場所
    /// <summary>
    /// One row per line of the text asset, split on ';'. Field 0 is the name, 1 the description and
    /// 2 a dialogItem index. Row order must match the itemID each button passes.
    /// </summary>
    List<string[]> itemDatabase = new List<string[]>(); //データベース

    // Start is called before the first frame update
    void Start()
    {
        //言語設定
        languageNo = ResourcesManager.instance.languageNo;
        //見出しテキスト変更
        headerText.text = ResourcesManager.instance.headerText_itemLib[languageNo];

        //フォント変更(中国語・ハングル)
        if (languageNo == 2 || languageNo == 3) //中国語
        {
            //フォント
            Font zh = ResourcesManager.instance.zhFont;
            headerText.font = zh;
            //アイテムダイアログ
            itemNameText.font = zh;
            itemStatusText.font = zh;
        }
        else if (languageNo == 4) //ハングル
        {
            //フォント
            Font ko = ResourcesManager.instance.koFont;
            headerText.font = ko;
            //アイテムダイアログ
            itemNameText.font = ko;
            itemStatusText.font = ko;
        }

        //開始時の処理
        LoadDatabase();
    }

    //ロード処理
    private void LoadDatabase()
    {
        //ファイルを読み込む
        textFile = ResourcesManager.instance.itemDatabase[languageNo];

        //データベースへ格納
        StringReader reader = new StringReader(textFile.text);
        // Peek returns -1 only at the end of the text, so every line becomes a row. A blank line
        // in the middle becomes a row with a single empty field.
        while (reader.Peek() > -1)  //つきるまで          
        {
            string line = reader.ReadLine(); //１行読み込み
            string[] values = line.Split(';'); //テキストを分割する
            itemDatabase.Add(values); //データベースに追加 
        }

        //ボタン画像更新
        RefreshThumbnail();
    }

    //ボタン画像更新
    private void RefreshThumbnail()
    {
        //配列
        int[] getItemNos = new int[23];

        //取得状況を確認
        for (int num=0; num<23; num++)
        {
            // Keys ITEM0 to ITEM22 are read with GetInt's default of 0, so a missing key counts as
            // not owned. The loop expects at least 23 thumbnails.
            getItemNos[num] = PlayerPrefs.GetInt("ITEM" + num);
            if(getItemNos[num] == 0)
            {
                // Turning off the EventTrigger keeps the tap from reaching TapThumbnail, so an
                // unowned item cannot open the dialog.
                thumbnails[num].GetComponent<EventTrigger>().enabled = false;
                thumbnails[num].sprite = noGet;
            }
        }
    }

    //本棚ボタン
    public void TapThumbnail(int itemID)
    {
        //パネル表示
        dialogPanel.SetActive(true);

        //データベースから該当アイテム情報を取る
        string tempName = itemDatabase[itemID][0]; //アイテム名
        string tempStatus = itemDatabase[itemID][1]; //詳細
        string tempNo = itemDatabase[itemID][2]; //"ItemSymbol"の配列番号
        // For a row such as "Key;Opens a door;5", tempNo parses to 5 and the dialog shows
        // dialogItem[5].
        int getItemNo = int.Parse(tempNo);

        //Dialogで開く
        OpenItem(tempName, tempStatus, getItemNo);
        
        //SE
        AudioManager.instance.SoundSE("SYSTEM", 1);
    }

    //ダイアログオープン
    private void OpenItem(string nameText, string statusText, int getItemNo)
    {
        //ダイアログ情報を入力
        itemNameText.text = nameText;
        itemStatusText.text = statusText;
        itemImage.sprite = ResourcesManager.instance.dialogItem[getItemNo];
    }

    //OKボタン
    public void TapOkBtn()
    {
        //アイテムパネルを閉じる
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
}
