/*
 * Runs a stage whose outcome depends on two pieces of state the player toggles before tapping the
 * point. The fan direction is kept in fanScale and flagNo, and the flag height is kept in flagUp.
 * TapFan swaps which flag and characters are visible, TapPole lowers or raises both flags and then
 * reopens input, and TapPoint picks the ending. Only a lowered flag with flag2 showing leads to
 * BossAway and Clear; every other combination runs BossStop and fails the stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Stage11Manager : MonoBehaviour {
	private GameObject prefabs;
	private GameObject blockPanel;

	private UIManager uiManager;

	public GameObject boss1;
	public GameObject boss2;

	public GameObject buka0;
	public GameObject buka2;

	public GameObject buka10;
	public GameObject buka14;

	public GameObject ota2;
	public GameObject ota3;
	public GameObject fan;

	public GameObject flag1;
	public GameObject flag2;
	/// <summary>
	/// Starts true, so the first pole tap lowers the flags; each later tap flips it.
	/// </summary>
	private bool flagUp = true;
	/// <summary>
	/// 1 while flag1 is visible, 2 while flag2 is; TurnRight and TurnLeft keep it in step with the
	/// fan.
	/// </summary>
	private int flagNo = 1;

	/// <summary>
	/// Matches the fan's x scale: 1 by default and -1 after TurnRight.
	/// </summary>
	private int fanScale = 1;

	private int thisStageNo = 11;

	void Start () {
		prefabs = GameObject.Find("Prefabs");
		uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
		blockPanel = prefabs.transform.Find( "BlockPanel").gameObject;		
	}

	void Clear() {
		uiManager.StageClear(4);
		AudioManager.instance.SoundSE("RESULT", 5);

		ResourcesManager.instance.PictureCollectionManager(11);

		/* Save check */
		if(PlayerPrefs.GetInt( "CLEAR", 0) < thisStageNo) {
			PlayerPrefs.SetInt( "CLEAR", thisStageNo);
		}
	}

	IEnumerator BossAway() {
		boss1.SetActive(true);
		// boss1 walks from x = -507 to 993 in 3 s, and the 3 s wait lets the walk finish before
		// buka2 appears.
		boss1.transform.localPosition = new Vector2(-507, -82);

		LeanTween.moveLocal(boss1, new Vector3(993, -82, 0), 3f);

		yield return new WaitForSeconds(3f);

		buka10.SetActive(false);
		buka2.SetActive(true);
		AudioManager.instance.SoundSE("STAGE", 1);
		yield return new WaitForSeconds(1.5f);

		AudioManager.instance.SoundSE("STAGE", 2);
		LeanTween.moveLocal(buka2, new Vector3(-378, 72, 0), 1f);
		yield return new WaitForSeconds(1f);

		Clear();
	}

	IEnumerator BossStop() {
		boss1.SetActive(true);

		LeanTween.moveLocal(boss1, new Vector3(293, -82, 0), 2f);

		// Waits 2.5 s, half a second past the 2 s tween, before showing the failure frame.
		yield return new WaitForSeconds(2.5f);

		boss1.SetActive(false);
		boss2.SetActive(true);
		AudioManager.instance.SoundSE("STAGE", 0);
		yield return new WaitForSeconds(1f);

		uiManager.StageOut(1);
		AudioManager.instance.SoundSE("RESULT", 2);
	}

	IEnumerator FlagMove() {
		if(flagUp) {
			// Both flags move together, the hidden one included, so their height stays consistent
			// when the fan later swaps which flag is shown. Lowering drops each flag by 130 units.
			LeanTween.moveLocal(flag1, new Vector3(212, 199, 0), 1.6f);
			LeanTween.moveLocal(flag2, new Vector3(318, 253, 0), 1.6f);
			flagUp = false;
		} else {
			LeanTween.moveLocal(flag1, new Vector3(212, 329, 0), 1.6f);
			LeanTween.moveLocal(flag2, new Vector3(318, 383, 0), 1.6f);
			flagUp = true;
		}

		yield return new WaitForSeconds(1.6f);

		buka14.SetActive(false);
		buka0.SetActive(true);
		// Input reopens only after the 1.6 s tween; TapPole does not call BtnsFalse, so only the
		// panel is cleared here.
		blockPanel.SetActive(false);
	}

	public void TapFan() {
		if(fanScale == 1) {
			TurnRight();
			fanScale = -1;
		} else {
			TurnLeft();
			fanScale = 1;
		}

		AudioManager.instance.SoundSE("STAGE", 4);
	}

	void TurnRight() {
		fan.transform.localScale = new Vector2(-1, 1);
		ota2.SetActive(false);
		ota3.SetActive(true);

		flag1.SetActive(false);
		flag2.SetActive(true);
		flagNo = 2;
	}

	void TurnLeft() {
		fan.transform.localScale = new Vector2(1, 1);
		ota3.SetActive(false);
		ota2.SetActive(true);

		flag1.SetActive(true);
		flag2.SetActive(false);
		flagNo = 1;
	}

	public void TapPole() {
		blockPanel.SetActive(true);

		buka0.SetActive(false);
		buka14.SetActive(true);

		StartCoroutine(FlagMove());
		AudioManager.instance.SoundSE("STAGE", 9);
	}

	public void TapPoint() {
		blockPanel.SetActive(true);
		uiManager.BtnsFalse();

		AudioManager.instance.SoundSE("STAGE", 4);

		buka0.SetActive(false);
		buka10.SetActive(true);

		// Example: one fan tap (flagNo 2) and one pole tap (flagUp false) clears the stage. A
		// second pole tap raises the flags again, and the same point tap then fails.
		if(!flagUp && flagNo == 2) {
			StartCoroutine(BossAway());
		} else {
			StartCoroutine(BossStop());
		}
	}
}
