/*
 * Runs a puzzle stage where each tappable prop leads to a scripted ending: the piano path clears
 * the stage, and the drum and chair paths fail it. The drum and chair handlers set outNo and start
 * BossStop, which moves boss1 and then hands over to OutFlow. outNo must be set before BossStop
 * starts, because it picks both the boss's target position and the failure sequence that plays.
 * Clear records progress in PlayerPrefs under CLEAR.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Stage10Manager : MonoBehaviour {
	private GameObject prefabs;
	private GameObject blockPanel;

	private UIManager uiManager;

	public GameObject boss1;
	public GameObject boss2;

	public GameObject boss5;

	public GameObject buka0;
	public GameObject buka2;

	public GameObject buka13;

	public GameObject piano1;
	public GameObject piano2;
	public GameObject piano3;

	public Image drum1;
	public Sprite drum2;
	public Sprite drum3;
	public Sprite drum4;

	/// <summary>
	/// 1 selects the drum ending and 2 the chair ending; BossStop and OutFlow both read it.
	/// </summary>
	private int outNo;
	/// <summary>
	/// 1 before the first drum tap, 2 after it; nothing here sets it back to 1.
	/// </summary>
	private int drumNo = 1;

	private int thisStageNo = 10;

	void Start () {
		prefabs = GameObject.Find("Prefabs");

		uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();

		// BlockPanel must be a child of the Prefabs object; the ending handlers activate it at the
		// start of each sequence.
		blockPanel = prefabs.transform.Find( "BlockPanel").gameObject;		
	}

	void Clear() {
		uiManager.StageClear(3);
		AudioManager.instance.SoundSE("RESULT", 2);

		ResourcesManager.instance.PictureCollectionManager(9);
		ResourcesManager.instance.PictureCollectionManager(10);

		/* Save check */
		if(PlayerPrefs.GetInt( "CLEAR", 0) < thisStageNo) {
			// CLEAR only rises: with a saved 12, clearing this stage (10) leaves it at 12.
			PlayerPrefs.SetInt( "CLEAR", thisStageNo);
		}
	}

	IEnumerator OutFlow() {
		yield return new WaitForSeconds(0.5f);

		// Drum ending: boss1 gives way to boss2 and then boss5, the drum shows drum4, and the
		// stage fails with picture 8 registered.
		if(outNo == 1) {
			boss1.SetActive(false);
			boss2.SetActive(true);
			AudioManager.instance.SoundSE("STAGE", 0);
			yield return new WaitForSeconds(1f);

			boss2.SetActive(false);
			boss5.SetActive(true);

			yield return new WaitForSeconds(1f);

			drum1.sprite = drum4;
			AudioManager.instance.SoundSE("STAGE", 3);
			yield return new WaitForSeconds(1f);

			uiManager.StageOut(1);
			AudioManager.instance.SoundSE("RESULT", 2);

			ResourcesManager.instance.PictureCollectionManager(8);
		} else {
			boss1.SetActive(false);
			boss2.SetActive(true);
			AudioManager.instance.SoundSE("STAGE", 0);
			yield return new WaitForSeconds(1f);

			uiManager.StageOut(1);
			AudioManager.instance.SoundSE("RESULT", 2);
		}
	}

	IEnumerator BossStop() {
		/* Boss1 left */
		if(outNo == 1) {
			// The drum ending sends boss1 to x = -440 and the chair ending to x = 257. The 2 s
			// wait matches the tween, so OutFlow starts once the move ends.
			LeanTween.moveLocal(boss1, new Vector3(-440, -81, 0), 2f);
		} else {
			LeanTween.moveLocal(boss1, new Vector3(257, -81, 0), 2f);
		}

		yield return new WaitForSeconds(2f);

		StartCoroutine(OutFlow());
	}

	public void TapDrum() {
		// The first tap only changes the drum sprite; any later tap starts the drum ending.
		if(drumNo == 1) {
			drum1.sprite = drum2;
			drumNo = 2;

			AudioManager.instance.SoundSE("STAGE", 4);
		} else {
			blockPanel.SetActive(true);
			uiManager.BtnsFalse();
			buka0.SetActive(false);
			drum1.sprite = drum4;

			// ChangeDrum runs by name one second later, after drum4 has been shown.
			Invoke("ChangeDrum", 1f);

			AudioManager.instance.SoundSE("STAGE", 9);
		}
	}

	void ChangeDrum() {
		drum1.sprite = drum3;
		AudioManager.instance.SoundSE("STAGE", 4);

		boss1.SetActive(true);

		outNo = 1;
		StartCoroutine(BossStop());
	}

	public void TapPiano1() {
		piano1.SetActive(false);
		piano2.SetActive(true);

		AudioManager.instance.SoundSE("STAGE", 5);
	}

	public void TapPiano2() {
		blockPanel.SetActive(true);
		uiManager.BtnsFalse();

		AudioManager.instance.SoundSE("STAGE", 5);

		buka0.SetActive(false);
		piano2.SetActive(false);
		piano3.SetActive(true);

		boss1.SetActive(true);

		// boss1 starts at x = -443 and covers 1500 units to x = 1057 in 3 s. Clear is invoked at
		// the same 3 s mark.
		boss1.transform.localPosition = new Vector2(-443, -81);
		boss2.transform.localPosition = new Vector2(257, -92);

		LeanTween.moveLocal(boss1, new Vector3(1057, -81, 0), 3f);

		Invoke("Clear", 3.0f);
	}

	public void TapChair() {
		blockPanel.SetActive(true);
		uiManager.BtnsFalse();

		AudioManager.instance.SoundSE("STAGE", 28);

		buka0.SetActive(false);
		buka13.SetActive(true);
		boss1.SetActive(true);

		// The chair ending starts boss1 further left at -743, so its 2 s move to 257 covers 1000
		// units.
		boss1.transform.localPosition = new Vector2(-743, -81);
		boss2.transform.localPosition = new Vector2(257, -92);

		outNo = 2;
		StartCoroutine(BossStop());
	}
}
