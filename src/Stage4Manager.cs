/*
 * Runs stage 4, where the stand and the chair decide the outcome. Pointing the banana at the man
 * sets usedBanana one second later, and only after that does TapStand start the failing BossStop
 * sequence. Pointing the chair at the stand runs BossAway and ends in Clear. Picking up the tabaco
 * sets getTabaco, and Update starts the gori fail sequence once item2 is also active. The trash
 * and locker handlers only toggle scenery: "R" selects the right-hand objects and any other string
 * selects the left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage4Manager : MonoBehaviour
{

	//**最初**

	private GameObject prefabs;
	private GameObject blockPanel;//画面固定

	private UIManager uiManager;
	private int thisStageNo=4;//ステージ番号記録用

	/// <summary>
	/// Set by TapTabaco and cleared by Update when GoriStop starts, so GoriStop runs once per
	/// tabaco pickup.
	/// </summary>
	private bool getTabaco;

	//背景１〜６
	public GameObject buka0;//シーン０待機
	public GameObject buka2;//ノーマル待機
	public GameObject buka3;//シーン３
	public GameObject buka7;//シーン7
	public GameObject buka57;

	public GameObject boss1;
	public GameObject boss2;
	public GameObject man1;
	public GameObject man2;
	public GameObject gori1;


	public GameObject banana;
	public GameObject tabaco;
	public GameObject trash3_R;
	public GameObject trash4_R;
	public GameObject trash3_L;
	public GameObject trash4_L;

	public GameObject locker1_R;
	public GameObject locker1_L;
	public GameObject locker2_R;
	public GameObject locker2_L;

	public GameObject chair2;

	public GameObject item2;

	private bool usedBanana;


	void Start()
	{//シーンマネージャー

		prefabs=GameObject.Find("Prefabs");

		uiManager=GameObject.Find("UIManager").GetComponent<UIManager>();

		blockPanel=prefabs.transform.Find("BlockPanel").gameObject;

	}

	void Update()
	{

		// Both conditions must hold in the same frame. getTabaco is cleared at the end of this
		// block so later frames do not start GoriStop again.
		if(item2.activeSelf == true && getTabaco == true)
		{
			blockPanel.SetActive(true);
			uiManager.BtnsFalse();

			gori1.SetActive(true);

			buka0.SetActive(false);
			buka7.SetActive(true);

			StartCoroutine(GoriStop());

			getTabaco = false;
		}

	}

	//**クリア処理** 

	void Clear()
	{

		uiManager.StageClear(1);
		AudioManager.instance.SoundSE("RESULT",0);

		ResourcesManager.instance.PictureCollectionManager(2);

		if(PlayerPrefs.GetInt("CLEAR",0)<thisStageNo)
		{
			PlayerPrefs.SetInt("CLEAR",thisStageNo);
			// The new-picture and new-item flags are written only on a first clear, together with
			// the raised "CLEAR" value.
			PlayerPrefs.SetInt("PIC_NEW",1);
			PlayerPrefs.SetInt("ITEM_NEW",1);
		}


	}



	//**ボスアクション**

	IEnumerator BossAway()
	{

		LeanTween.moveLocal(boss1, new Vector3(1200, -188, 0), 3);

		// Clear is reached 5.5 seconds after BossAway starts (3 + 1.5 + 1).
		yield return new WaitForSeconds(3);

		//展開
		buka57.SetActive(false);
		buka2.SetActive(true);

		AudioManager.instance.SoundSE("STAGE",1);
		yield return new WaitForSeconds(1.5f);

		AudioManager.instance.SoundSE("STAGE",2);
		LeanTween.moveLocal(buka2, new Vector3(-486,133, 0), 1);

		yield return new WaitForSeconds(1);


		//クリア処理
		Clear();

	}


	//**フロー処理**

	IEnumerator BossStop()
	{
		// Places boss1 at a fixed start before its 2-second walk, so the walk looks the same each
		// time. StageOut follows 3.5 seconds after BossStop starts.
		boss1.transform.localPosition=new Vector2(-673,-180);

		LeanTween.moveLocal(boss1, new Vector3(327, -188, 0), 2);

		yield return new WaitForSeconds(2.5f);

		boss1.SetActive(false);
		boss2.SetActive(true);
		AudioManager.instance.SoundSE("STAGE",0);

		yield return new WaitForSeconds(1);

		uiManager.StageOut(1);
		AudioManager.instance.SoundSE("RESULT",2);

	}

	IEnumerator GoriStop()
	{
		// gori1 dashes in over 0.4 second, and the fail screen appears 0.9 second after GoriStop
		// starts.
		LeanTween.moveLocal(gori1, new Vector3(-630, 53, 0), 0.4f);

        AudioManager.instance.SoundSE("STAGE",3);
		yield return new WaitForSeconds(0.9f);

		uiManager.StageOut(2);
		AudioManager.instance.SoundSE("RESULT",2);

		ResourcesManager.instance.PictureCollectionManager(1);
	}



	//**クリックアクション**

	//ゴミ箱を押した
	public void TapTrash(string RL)
	{
		AudioManager.instance.SoundSE("STAGE",10);

		if(RL == "R")
		{
			trash3_R.SetActive(false);
			trash4_R.SetActive(true);
			// The banana is destroyed once it is taken, so the bin shows it only until then.
			if(banana!=null)
			{
				banana.SetActive(true);
			}
		}
		else
		{
			trash3_L.SetActive(false);
			trash4_L.SetActive(true);
		}

	}


	//バナナを押した
	public void TapBanana()
	{
		Destroy(banana);
		uiManager.OpenDialog(3);
		uiManager.NumberCheck(1);
		ResourcesManager.instance.ItemCollectionManager(1);
	}


	//タバコを押した
	public void TapTabaco()
	{
		Destroy(tabaco);
		uiManager.OpenDialog(4);
		uiManager.NumberCheck(2);
		getTabaco=true;
		ResourcesManager.instance.ItemCollectionManager(2);
	}

	//スタンドを押した
	public void TapStand()
	{
		// Tapping the stand before usedBanana is set does nothing, which keeps BossStop out of
		// reach until the banana has been used.
		if(usedBanana==true)
		{
			blockPanel.SetActive(true);

			uiManager.BtnsFalse();

			buka0.SetActive(false);
			buka3.SetActive(true);

			boss1.SetActive(true);

			StartCoroutine(BossStop());
			AudioManager.instance.SoundSE("STAGE", 4);
		}

	}


	//ロッカーを押した
	public void TapLocker1(string RL)
	{
		AudioManager.instance.SoundSE("STAGE",11);

		if(RL == "R")
		{
			locker1_R.SetActive(false);
		}
		else
		{
			locker1_L.SetActive(false);
		}

	}

	public void TapLocker2(string RL)
	{
		AudioManager.instance.SoundSE("STAGE",11);

		if(RL == "R")
		{
			// Reactivates the locker1 object that TapLocker1 deactivated, on the side chosen by
			// RL.
			locker1_R.SetActive(true);
		}
		else
		{
			locker1_L.SetActive(true);
		}

	}

	//バナナをポイント
	public void BananaToMan()
	{
		blockPanel.SetActive(true);

		man1.SetActive(false);
		man2.SetActive(true);

		// usedBanana becomes true only when BananaToMan_2 runs one second from now. blockPanel
		// stays active until that happens.
		Invoke("BananaToMan_2", 1);

        AudioManager.instance.SoundSE("STAGE", 4);
	}

	void BananaToMan_2()
	{
		man2.SetActive(false);
		blockPanel.SetActive(false);

		usedBanana=true;
	}



	//椅子を押した
	public void TapChair()
	{
		chair2.SetActive(false);
		uiManager.OpenDialog(36);
		uiManager.NumberCheck(3);
	}

	public void ChairToStand()
	{
		blockPanel.SetActive(true);
		uiManager.BtnsFalse();

		buka0.SetActive(false);

		chair2.SetActive(true);
		// The chair is shown again at the fixed position (372, 64) before BossAway starts.
		chair2.transform.localPosition=new Vector2(372,64);

		buka57.SetActive(true);

		boss1.SetActive(true);

		StartCoroutine(BossAway());
		AudioManager.instance.SoundSE("STAGE", 4);
	}

	public bool CheckUsedBanana()
	{
		return usedBanana;
	}
}
