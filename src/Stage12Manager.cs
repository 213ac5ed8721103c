/*
 * Runs a stage that is cleared by a chain of taps. TapBook collects the book, BookToYan swaps the
 * yan frames and sets usedBook, and only then does TapTennis1 respond, showing tennis2. TapTennis2
 * starts BossAway, which walks boss1 across, shows the tennis and buka2 frames and finally calls
 * Clear. TapExit and TapGori are failure paths that end in StageOut with codes 1 and 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Stage12Manager : MonoBehaviour {
	private GameObject prefabs;
	private GameObject blockPanel;

	private UIManager uiManager;

	public GameObject buka0;
	public GameObject buka2;

	public GameObject buka6;
	public GameObject buka7;

	public GameObject boss1;
	public GameObject boss16;

	public GameObject yanA9;
	public GameObject yanA10;

	public GameObject gori3;
	public GameObject gori4;

	public GameObject tennis1;
	public GameObject tennis2;
	public GameObject tennis3;

	public GameObject book2;
	/// <summary>
	/// Set only by BookToYan; TapTennis1 ignores taps until it is true.
	/// </summary>
	private bool usedBook = false;

	private int thisStageNo = 12;

	void Start() {
		prefabs = GameObject.Find("Prefabs");
		uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
		blockPanel = prefabs.transform.Find( "BlockPanel").gameObject;
	}

	void Clear() {
		uiManager.StageClear(1);
		AudioManager.instance.SoundSE("RESULT", 0);

		ResourcesManager.instance.PictureCollectionManager(12);
		ResourcesManager.instance.PictureCollectionManager(13);

		/* Save check */
		if(PlayerPrefs.GetInt( "CLEAR", 0) < thisStageNo) {
			// Only a clear that raises CLEAR also sends the stage12_clear event through Tenjin, so
			// replays with CLEAR at 12 or more send nothing.
			PlayerPrefs.SetInt( "CLEAR", thisStageNo);

			/* Tenjin Event */
			BaseTenjin instance = Tenjin.getInstance("YOUR_TENJIN_API_KEY");
			instance.SendEvent("stage12_clear");
		}
	}

	IEnumerator BossAway() {
		boss1.SetActive(true);
		// boss1 walks to x = 1218 in 3 s, and the 3 s wait below matches the tween.
		LeanTween.moveLocal(boss1, new Vector3(1218, -82, 0), 3f);

		yield return new WaitForSeconds(3f);

		tennis3.SetActive(false);
		tennis2.SetActive(true);
		buka2.SetActive(true);
		AudioManager.instance.SoundSE("STAGE", 1);
		yield return new WaitForSeconds(1.5f);

		AudioManager.instance.SoundSE("STAGE", 2);
		LeanTween.moveLocal(buka2, new Vector3(-389, 6, 0), 1f);
		yield return new WaitForSeconds(1f);

		Clear();
	}

	public void TapExit() {
		blockPanel.SetActive(true);

		buka0.SetActive(false);
		boss16.SetActive(true);
		buka7.SetActive(true);
		AudioManager.instance.SoundSE("STAGE", 3);
		buka7.transform.localPosition = new Vector2(614, 124);

		// Out runs by name after 1.5 s, once the buka7 frame has shown.
		Invoke("Out", 1.5f);
	}

	private void Out() {
		uiManager.StageOut(1);
		AudioManager.instance.SoundSE("RESULT", 2);
	}

	public void TapTennis1() {
		/* state-1 - Tennis */
		if(usedBook) {
			tennis1.SetActive(false);
			tennis2.SetActive(true);

			AudioManager.instance.SoundSE("STAGE", 17);
		}
	}

	public void TapTennis2() {
		blockPanel.SetActive(true);
		uiManager.BtnsFalse();

		buka0.SetActive(false);
		tennis2.SetActive(false);
		tennis3.SetActive(true);
		boss1.SetActive(true);

		StartCoroutine(BossAway());
	}

	public void TapBook() {
		// Destroying book2 means the book can be collected only once per scene load.
		Destroy(book2);

		uiManager.OpenDialog(12);
		uiManager.NumberCheck(1);

		ResourcesManager.instance.ItemCollectionManager(7);
	}

	public void TapGori() {
		blockPanel.SetActive(true);
		uiManager.BtnsFalse();

		buka0.SetActive(false);
		buka6.SetActive(true);

		StartCoroutine(TapGori_2());
	}

	/// <summary>
	/// Three 0.5 s steps: gori reacts, buka6 gives way to buka7, and the stage fails with code 2
	/// about 1.5 s after the tap.
	/// </summary>
	IEnumerator TapGori_2() {
		yield return new WaitForSeconds(0.5f);
		gori3.SetActive(false);
		gori4.SetActive(true);
		AudioManager.instance.SoundSE("STAGE", 3);

		yield return new WaitForSeconds(0.5f);
		buka6.SetActive(false);
		buka7.SetActive(true);

		yield return new WaitForSeconds(0.5f);
		uiManager.StageOut(2);
		AudioManager.instance.SoundSE("RESULT", 2);
	}

	public void BookToYan() {
		yanA9.SetActive(false);
		yanA10.SetActive(true);
		usedBook = true;
		AudioManager.instance.SoundSE("STAGE", 4);
	}
}
