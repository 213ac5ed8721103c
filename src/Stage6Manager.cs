/*
 * Runs stage 6, which has three endings chosen by the item the player uses on the garden. Tapping
 * the garden gives the tomato and sets getTomato. Update then waits for item1 to be active and
 * plays OtsuStop, which ends in a fail. Pointing the extinguisher at the garden runs GoriStop,
 * another fail, and pointing the scarecrow runs BossAway, which ends in Clear. Each of the three
 * paths blocks input with blockPanel before its coroutine starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage6Manager : MonoBehaviour
{

	//**最初**

	private GameObject prefabs;
	private GameObject blockPanel;//画面固定

	private UIManager uiManager;
	private int thisStageNo=6;//ステージ番号記録用

	/// <summary>
	/// Set by TapGarden and cleared by Update when OtsuStop starts.
	/// </summary>
	private bool getTomato;


	//背景１〜６
	public GameObject buka0;//シーン０待機
	public GameObject buka2;//ノーマル待機
	public GameObject buka22;//シーン22
	public GameObject buka23;//シーン23
	public GameObject buka38;

	public GameObject boss1;
	public GameObject gori1;//展開用
	public GameObject otsu1;//展開用
	public GameObject kakashi;//展開用

	public GameObject shoka;
	public Image tools1;
	public Sprite tools2;

	public GameObject item1;

	void Start()
	{//シーンマネージャー

		prefabs=GameObject.Find("Prefabs");

		uiManager=GameObject.Find("UIManager").GetComponent<UIManager>();

		blockPanel=prefabs.transform.Find("BlockPanel").gameObject;

	}

	void Update()
	{

		// getTomato is cleared in the same block, so later frames do not start OtsuStop again.
		if(item1.activeSelf==true && getTomato==true)
		{

			blockPanel.SetActive(true);
			uiManager.BtnsFalse();
			buka0.SetActive(false);
			buka23.SetActive(true);

			StartCoroutine(OtsuStop());

			getTomato=false;
            AudioManager.instance.SoundSE("STAGE",4);
		}

	}

	//**クリア処理** 

	void Clear()
	{

		uiManager.StageClear(1);
		AudioManager.instance.SoundSE("RESULT",0);

        // The analytics event is sent only inside this first-clear branch, so a replay with the
        // saved progress already at 6 or higher sends nothing.
        if(PlayerPrefs.GetInt("CLEAR",0)<thisStageNo)
        {
            PlayerPrefs.SetInt("CLEAR",thisStageNo);


			//アナリティクス関連

			//クリアしたステージ
			Tenjin.getInstance("YOUR_TENJIN_API_KEY").SendEvent("stage6_clear");

        }


	}


	//**ボスアクション**

	IEnumerator BossAway()
	{
		boss1.SetActive(true);
		LeanTween.moveLocal(boss1, new Vector3(1000, -34, 0), 3);

		// Clear is reached 5.5 seconds after BossAway starts (3 + 1.5 + 1).
		yield return new WaitForSeconds(3);

		//展開
		buka38.SetActive(false);
		buka2.SetActive(true);

		AudioManager.instance.SoundSE("STAGE",1);
		yield return new WaitForSeconds(1.5f);

		AudioManager.instance.SoundSE("STAGE",2);
		LeanTween.moveLocal(buka2, new Vector3(-420,-10, 0), 1);

		yield return new WaitForSeconds(1);


		//クリア処理
		Clear();

	}


	//**フロー処理**

	IEnumerator OtsuStop()
	{
		otsu1.SetActive(true);
		LeanTween.moveLocal(otsu1, new Vector3(200, 85, 0), 0.8f);
		// otsu1 walks to (200, 85) in 0.8 second. The 1.3-second wait adds a 0.5-second pause
		// before the fail screen; GoriStop uses the same timing.
		yield return new WaitForSeconds(1.3f);

		uiManager.StageOut(6);
		AudioManager.instance.SoundSE("RESULT",2);

		ResourcesManager.instance.PictureCollectionManager(5);

	}

	IEnumerator GoriStop()
	{
		gori1.SetActive(true);
		LeanTween.moveLocal(gori1, new Vector3(200, 85, 0), 0.8f);

		yield return new WaitForSeconds(1.3f);

		uiManager.StageOut(2);
		AudioManager.instance.SoundSE("RESULT",2);

		ResourcesManager.instance.PictureCollectionManager(4);
	}



	//**クリックアクション**

	//道具を押した
	public void TapTools1()
	{
		// Opening the tool box shows the extinguisher until it has been picked up and destroyed.
		tools1.sprite=tools2;
		if(shoka!=null)
		{
			shoka.SetActive(true);
		}
        AudioManager.instance.SoundSE("STAGE",11);
		
	}


	//プランターを押した
	public void TapGarden()
	{
		// Unlike the other pickups, nothing is destroyed here, so the garden can be tapped again,
		// and each tap reopens the dialog and sets getTomato again.
		uiManager.OpenDialog(6);
		uiManager.NumberCheck(1);
		getTomato=true;
		ResourcesManager.instance.ItemCollectionManager(3);
	}


	//案山子を押した
	public void TapKakashi()
	{
		Destroy(kakashi);
		uiManager.OpenDialog(7);
		uiManager.NumberCheck(2);
	
	}

	//消火器を押した
	public void TapShoka()
	{
		// shoka is destroyed once taken, which is why TapTools1 checks it for null before showing
		// it.
		Destroy(shoka);
		uiManager.OpenDialog(8);
		uiManager.NumberCheck(3);
		ResourcesManager.instance.ItemCollectionManager(4);
	}


	//消火器をポイント
	public void ShokaToGarden()
	{
		blockPanel.SetActive(true);
		uiManager.BtnsFalse();

		buka0.SetActive(false);
		buka22.SetActive(true);

        StartCoroutine(GoriStop());
		AudioManager.instance.SoundSE("STAGE",13);
	}



	//案山子をポイント
	public void KakashiToGarden()
	{
		blockPanel.SetActive(true);
		uiManager.BtnsFalse();

		buka0.SetActive(false);
		buka38.SetActive(true);

        StartCoroutine(BossAway());
		AudioManager.instance.SoundSE("STAGE",4);
	}
}
