/*
 * Runs stage 3, where the outcome of tapping the bench depends on earlier item use. Tapping the
 * shovel or the sheet destroys it and hands it to the UI. Pointing the shovel at the crack shows
 * hole1, and pointing the sheet at the hole replaces hole1 with hole2 and sets usedSheet. TapBench
 * then runs BossStop, which reads usedSheet to choose between the boss falling into the hole (a
 * clear) and the boss reaching the bench (a fail). TapHole is a separate fail path that calls Out
 * one second later through Invoke.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage3Manager : MonoBehaviour
{

	//**最初**

	private GameObject prefabs;
	private GameObject blockPanel;//画面固定

	private UIManager uiManager;
	private int thisStageNo=3;//ステージ番号記録用


	//背景１〜６
	public GameObject buka0;//シーン０待機
	public GameObject buka2;//ノーマル待機
	public GameObject buka4;//シーン４
	public GameObject buka21;//シーン20

    /// <summary>
    /// Set only by SheetToHole and never reset, so once the sheet has been placed, every later
    /// BossStop takes the clear branch.
    /// </summary>
    private bool usedSheet;//シート使った時の分岐用

    public GameObject boss1;
    public GameObject boss2;
    public GameObject boss3;
    public GameObject boss15;

    public GameObject hole1;//穴２段階目
    public GameObject hole2;

    public GameObject sheet;//シート
	public GameObject shovel;
	public GameObject tools1;

	void Start()
	{//シーンマネージャー

		prefabs=GameObject.Find("Prefabs");

		uiManager=GameObject.Find("UIManager").GetComponent<UIManager>();

		blockPanel=prefabs.transform.Find("BlockPanel").gameObject;


	}

	//**クリア処理** 

	void Clear()
	{

		uiManager.StageClear(2);
		ResourcesManager.instance.PictureCollectionManager(0);
		AudioManager.instance.SoundSE("RESULT",1);

         if(PlayerPrefs.GetInt("CLEAR",0)<thisStageNo)
        {
            PlayerPrefs.SetInt("CLEAR",thisStageNo);
        }

	}


	//**フロー処理**

	IEnumerator BossStop()
	{
		LeanTween.moveLocal(boss1, new Vector3(316, -138, 0), 1.4f);

		// The boss walks to (316, -138) in 1.4 seconds. The 1.9-second wait adds a 0.5-second
		// pause before boss1 is swapped for boss2.
		yield return new WaitForSeconds(1.9f);

		boss1.SetActive(false);
		boss2.SetActive(true);
        AudioManager.instance.SoundSE("STAGE",0);

		yield return new WaitForSeconds(0.5f);

        boss2.SetActive(false);
        boss15.SetActive(true);
        AudioManager.instance.SoundSE("STAGE",3);

        // The clear branch reaches Clear 6.4 seconds after BossStop starts (1.9 + 0.5 + 0.5 + 1 +
        // 1.5 + 1). The fail branch reaches StageOut after 3.6 seconds (1.9 + 0.5 + 1.2).
        if(usedSheet==true)
        {
            LeanTween.moveLocal(boss15, new Vector3(357, -40, 0), 0.5f);

            yield return new WaitForSeconds(0.5f);

            boss15.SetActive(false);

            // Hiding hole2 as boss3 appears swaps the covered hole for the image of the boss
            // inside it.
            hole2.SetActive(false);
            boss3.SetActive(true);
            AudioManager.instance.SoundSE("STAGE",8);
            yield return new WaitForSeconds(1);

            //展開
            buka4.SetActive(false);
            buka2.SetActive(true);
            AudioManager.instance.SoundSE("STAGE",1);
            yield return new WaitForSeconds(1.5f);

            AudioManager.instance.SoundSE("STAGE",2);

            LeanTween.moveLocal(buka2, new Vector3(-446,99, 0), 1);

            yield return new WaitForSeconds(1);


            //クリア処理
            Clear();

        }
        else
        {
            LeanTween.moveLocal(boss15, new Vector3(552, -7, 0), 0.7f);

            yield return new WaitForSeconds(1.2f);

            uiManager.StageOut(1);
            AudioManager.instance.SoundSE("RESULT",2);

        }



	}

	//**クリックアクション**

	//道具を押した
	public void TapTools()
	{

		tools1.SetActive(false);
        AudioManager.instance.SoundSE("STAGE",11);

	}


	//スコップを押した
	public void TapShovel()
	{
		Destroy(shovel);
		uiManager.OpenDialog(1);
		uiManager.NumberCheck(1);
		ResourcesManager.instance.ItemCollectionManager(0);

	}


	//シートを押した
	public void TapSheet()
	{
		// Only picks the sheet up; usedSheet is set later, when the sheet is pointed at the hole.
		Destroy(sheet);
		uiManager.OpenDialog(2);
		uiManager.NumberCheck(2);

	}


	//ベンチを押した
	public void TapBench()
	{
        AudioManager.instance.SoundSE("STAGE",4);
		blockPanel.SetActive(true);

		uiManager.BtnsFalse();

		buka0.SetActive(false);
		buka4.SetActive(true);

		boss1.SetActive(true);

		StartCoroutine(BossStop());

	}

	//穴を押した
	public void TapHole()
	{

		blockPanel.SetActive(true);

		buka0.SetActive(false);
		buka21.SetActive(true);
		// Invoke finds Out by its name as a string, so renaming Out without changing this string
		// stops the fail screen from appearing.
		Invoke("Out", 1);
        AudioManager.instance.SoundSE("STAGE",8);
	}

	void Out()
	{
		uiManager.StageOut(3);
        AudioManager.instance.SoundSE("RESULT",4);
	}


	//スコップを穴にポイント
	public void ShovelToCrack()
	{

		// Shows the dug hole. SheetToHole later hides it again and shows hole2 instead.
		hole1.SetActive(true);
		AudioManager.instance.SoundSE("STAGE",7);
	}


	//シートを穴にポイント
	public void SheetToHole()
	{

		hole1.SetActive(false);
		hole2.SetActive(true);
		usedSheet=true;

        AudioManager.instance.SoundSE("STAGE",9);
	}
}
