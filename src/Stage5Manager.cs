/*
 * Runs stage 5. Tapping the arrow sample shows the buka6 view, and one second later GetBuckets
 * gives the bucket item and sets getBuckets. Update then waits for item1 to be active, shows the
 * waiting view again and plays YanAway, which finally releases the block panel. The door leads to
 * a fail through OutFlow. Pointing the bucket runs BossAway and ends in Clear, while pointing the
 * flower pot runs BossStop, which ends in a fail.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage5Manager : MonoBehaviour
{

	//**最初**

	private GameObject prefabs;
	private GameObject blockPanel;//画面固定

	private UIManager uiManager;
	private int thisStageNo=5;//ステージ番号記録用


	//背景１〜６
	public GameObject buka0;//シーン０待機
	public GameObject buka2;//ノーマル待機
	public GameObject buka6;//シーン6
	public GameObject buka7;//シーン7
	public GameObject buka8;//シーン8
	public GameObject buka56;

	public GameObject boss1;
	public GameObject boss2;
	public GameObject yanA1;
	public GameObject yanA2;
	public GameObject door1;

	public GameObject buckets2;//植木鉢2
	public GameObject item1;

	/// <summary>
	/// Set by GetBuckets and cleared by Update as soon as YanAway starts, so that sequence plays
	/// once per pickup.
	/// </summary>
	private bool getBuckets;


	void Start()
	{//シーンマネージャー

		prefabs=GameObject.Find("Prefabs");

		uiManager=GameObject.Find("UIManager").GetComponent<UIManager>();

		blockPanel=prefabs.transform.Find("BlockPanel").gameObject;

	}

	void Update()
	{

		if(getBuckets==true && item1.activeSelf==true)
		{
			blockPanel.SetActive(true);
			getBuckets=false;

			// Restores the waiting view (buka0) that TapYanA hid, and swaps yanA1 for yanA2, the
			// image that YanAway moves away.
			buka6.SetActive(false);

			yanA1.SetActive(false);
			yanA2.SetActive(true);
			buka0.SetActive(true);

			StartCoroutine(YanAway());

		}

	}

	//**クリア処理** 

	void Clear()
	{

		uiManager.StageClear(1);
		AudioManager.instance.SoundSE("RESULT",0);

		ResourcesManager.instance.PictureCollectionManager(3);

		if(PlayerPrefs.GetInt("CLEAR",0)<thisStageNo)
		{
			PlayerPrefs.SetInt("CLEAR",thisStageNo);
		}


	}


	//**ボスアクション**

	IEnumerator BossAway()
	{

		LeanTween.moveLocal(boss1, new Vector3(1297, -61, 0), 3);

		// Clear is reached 5.5 seconds after BossAway starts (3 + 1.5 + 1).
		yield return new WaitForSeconds(3);

		//展開
		buka8.SetActive(false);
		buka2.SetActive(true);

		AudioManager.instance.SoundSE("STAGE",1);
		yield return new WaitForSeconds(1.5f);

		AudioManager.instance.SoundSE("STAGE",2);
		LeanTween.moveLocal(buka2, new Vector3(-434, 158, 0), 1);

		yield return new WaitForSeconds(1);


		//クリア処理
		Clear();

	}


	//**フロー処理**

	IEnumerator BossStop()
	{
		// Starts boss1 from a fixed point and walks it 700 units right, from x = -500 to x = 200,
		// over 1.4 seconds. StageOut follows at 2.9 seconds.
		boss1.transform.localPosition=new Vector2(-500,-61);

		LeanTween.moveLocal(boss1, new Vector3(200, -61, 0), 1.4f);

		yield return new WaitForSeconds(1.9f);

		boss1.SetActive(false);
		boss2.SetActive(true);

		AudioManager.instance.SoundSE("STAGE",0);

		yield return new WaitForSeconds(1);

		uiManager.StageOut(1);
		AudioManager.instance.SoundSE("RESULT",2);

	}



	//**クリックアクション**

	//入り口を押した
	public void TapDoor()
	{
		blockPanel.SetActive(true);
		uiManager.BtnsFalse();

		buka0.SetActive(false);
		buka6.SetActive(true);
		// TapDoor and TapYanA share buka6, so each one sets its own position before the view is
		// seen.
		buka6.transform.localPosition=new Vector3(-464, 200, 0);

		AudioManager.instance.SoundSE("STAGE", 4);
		StartCoroutine(OutFlow());

	}

	IEnumerator OutFlow()
	{
		// The fail screen appears 2.5 seconds after TapDoor (1 + 0.5 + 1).
		yield return new WaitForSeconds(1);

		door1.SetActive(false);

		AudioManager.instance.SoundSE("STAGE", 12);
		yield return new WaitForSeconds(0.5f);

		buka6.SetActive(false);
		buka7.SetActive(true);

		AudioManager.instance.SoundSE("STAGE",3);
		yield return new WaitForSeconds(1);

		uiManager.StageOut(2);
		AudioManager.instance.SoundSE("RESULT",2);
	}




	//植木鉢を押した
	public void TapBuckets2()
	{
		Destroy(buckets2);
		uiManager.OpenDialog(39);
		uiManager.NumberCheck(2);

	}


	//矢印見本を押した
	public void TapYanA()
	{
		blockPanel.SetActive(true);

		buka0.SetActive(false);
		buka6.SetActive(true);
		AudioManager.instance.SoundSE("STAGE", 4);

		buka6.transform.localPosition=new Vector3(333, 140, 0);
		// Invoke finds GetBuckets by its name as a string. blockPanel stays active for this one
		// second, until GetBuckets turns it off.
		Invoke("GetBuckets", 1);

	}


	void GetBuckets()
	{
		// Input is released here only until Update sees item1 active, at which point it is blocked
		// again for YanAway.
		blockPanel.SetActive(false);

		uiManager.OpenDialog(5);
		uiManager.NumberCheck(1);

		getBuckets=true;
	}


	IEnumerator YanAway()
	{

		AudioManager.instance.SoundSE("RESULT", 0);

		yield return new WaitForSeconds(1);

		LeanTween.moveLocal(yanA2, new Vector3(-200, 91, 0), 0.8f);

		yield return new WaitForSeconds(0.8f);

		yanA2.SetActive(false);

		// Releases the block panel that Update turned on, returning control to the player after
		// the 1.8-second animation.
		blockPanel.SetActive(false);

	}


	//バケツをポイント
	public void BucketsToPoint()
	{
		blockPanel.SetActive(true);

		uiManager.BtnsFalse();

		buka0.SetActive(false);
		buka8.SetActive(true);

		boss1.SetActive(true);

		StartCoroutine(BossAway());
		AudioManager.instance.SoundSE("STAGE",4);
	}


	//植木鉢をポイント
	public void Buckets2ToPoint()
	{
		blockPanel.SetActive(true);

		uiManager.BtnsFalse();

		buka0.SetActive(false);
		buka56.SetActive(true);

		boss1.SetActive(true);

		StartCoroutine(BossStop());
        AudioManager.instance.SoundSE("STAGE",4);
	}
}
