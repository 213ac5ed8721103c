/*
 * Runs stage 2's puzzle. Button handlers start coroutines that animate the boss and the buka
 * objects, and each sequence ends in either a fail screen through uiManager.StageOut or a clear
 * through Clear. Start finds the shared BlockPanel under "Prefabs" and the UIManager by name, so
 * both objects must exist when the scene starts. While a sequence plays, blockPanel is active and
 * uiManager.BtnsFalse has been called, which stops further taps. On a first play, Update waits for
 * item1 to become active and then shows a one-time guide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage2Manager : MonoBehaviour
{

	//**最初**

	private GameObject prefabs;
	private GameObject blockPanel;//画面固定

	private UIManager uiManager;
	private int thisStageNo=2;//ステージ番号記録用


	//背景１〜６
	public GameObject buka0;//シーン０待機
	public GameObject buka2;//ノーマル待機
	public GameObject buka4;//シーン４
	public GameObject buka51;

    public GameObject boss1;//ボス歩行
    public GameObject boss2;//ボス立ち止まり


	public GameObject mobsA1;

	public GameObject bibs;

	public GameObject item1;

	public GameObject naviPanel;

	public GameObject navi;

	private bool naviStart;

	void Start()
	{//シーンマネージャー

		prefabs=GameObject.Find("Prefabs");

		uiManager=GameObject.Find("UIManager").GetComponent<UIManager>();

		blockPanel=prefabs.transform.Find("BlockPanel").gameObject;

		// "CLEAR" holds the highest cleared stage, so below thisStageNo means this stage has never
		// been cleared and the guide should show.
		if(PlayerPrefs.GetInt("CLEAR",0)<thisStageNo)
		{
			naviStart=true;
			
		}


	}

	void Update()
	{

		// Navigation3 sets naviStart to false before its first yield, so this condition starts it
		// only once even though Update runs every frame.
		if(naviStart==true && item1.activeSelf==true)
		{
			StartCoroutine(Navigation3());
			
		}


	}

	IEnumerator Navigation3()
	{
		naviStart=false;

		naviPanel.SetActive(true);
		navi.SetActive(true);
		blockPanel.SetActive(true);

		// navi slides to (59, -65) in 1.5 seconds. The 2-second wait keeps it on screen for
		// another 0.5 second before the guide and the block panel are hidden.
		LeanTween.moveLocal(navi, new Vector3(59, -65, 0), 1.5f);

		yield return new WaitForSeconds(2);

		naviPanel.SetActive(false);
		navi.SetActive(false);
		blockPanel.SetActive(false);
	}


	//**クリア処理** 

	void Clear()
	{

		uiManager.StageClear(1);
		AudioManager.instance.SoundSE("RESULT",0);

        // "CLEAR" is only ever raised, so replaying an earlier stage never lowers the saved
        // progress. For example, with CLEAR = 5, clearing stage 2 leaves it at 5.
        if(PlayerPrefs.GetInt("CLEAR",0)<thisStageNo)
        {
            PlayerPrefs.SetInt("CLEAR",thisStageNo);
        }


	}


	//**ボスアクション**

	IEnumerator BossAway()
	{

		boss1.SetActive(true);

		LeanTween.moveLocal(boss1, new Vector3(1200, -113, 0), 3);

		// The wait matches the 3-second exit tween. Clear is reached 5.5 seconds after BossAway
		// starts (3 + 1.5 + 1).
		yield return new WaitForSeconds(3);

		//展開
		buka51.SetActive(false);
		buka2.SetActive(true);
		AudioManager.instance.SoundSE("STAGE",1);
		yield return new WaitForSeconds(1.5f);

		AudioManager.instance.SoundSE("STAGE",2);

		LeanTween.moveLocal(buka2, new Vector3(-453,-52, 0), 1);

		yield return new WaitForSeconds(1);


		//クリア処理
		Clear();

	}


	//**フロー処理**

	IEnumerator BossStop()
	{
		LeanTween.moveLocal(boss1, new Vector3(-350, -113, 0), 2);

		// The boss walks to (-350, -113) in 2 seconds, pauses for 0.5 second, and is then swapped
		// for boss2. The fail screen follows 1 second later.
		yield return new WaitForSeconds(2.5f);

		boss1.SetActive(false);
		boss2.SetActive(true);
		AudioManager.instance.SoundSE("STAGE",0);

		yield return new WaitForSeconds(1);

		uiManager.StageOut(1);
		AudioManager.instance.SoundSE("RESULT",2);

	}

	//**クリックアクション**

	//ベンチを押した
	public void TapBench()
	{

		blockPanel.SetActive(true);

		uiManager.BtnsFalse();

		buka0.SetActive(false);
		buka4.SetActive(true);

		boss1.SetActive(true);

		StartCoroutine(BossStop());
        AudioManager.instance.SoundSE("STAGE",4);

	}


	//びぶすを押した
	public void TapBibs()
	{
		// bibs is destroyed so it cannot be tapped again; its item is then handed to uiManager.
		Destroy(bibs);
		uiManager.OpenDialog(0);
		uiManager.NumberCheck(1);

	}



	//メモをポイント
	public void BibsToMobs()
	{

		blockPanel.SetActive(true);

		uiManager.BtnsFalse();

		buka0.SetActive(false);
		buka51.SetActive(true);

		boss1.SetActive(true);
		// Puts boss1 at a fixed starting point, so the exit walk in BossAway always covers the
		// same path to x = 1200.
		boss1.transform.localPosition = new Vector3(-300, -113, 0);


		StartCoroutine(BossAway());
        AudioManager.instance.SoundSE("STAGE",6);
	}
}
