/*
 * Plays a scripted intro before Stage24: a three-second loading panel, then an alternating
 * two-frame sweat animation with its own music, then a fade before the scene change. Control
 * passes by Invoke from Start to LoadFinish and then through two chained coroutines, so the steps
 * run in that order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Stage0Manager : MonoBehaviour {
	public GameObject sceneLoadPanel;
	public Text stageNo_load;
	public GameObject fadePanel;
	public RectTransform fadeRect;
	public GameObject sweat1;
	public GameObject sweat2;

	void Start () {
		AdManager.instance.ShowBanner(false);

		int languageNo = ResourcesManager.instance.languageNo;
		stageNo_load.text = ResourcesManager.instance.stage24Text[languageNo];

		if(languageNo == 2 || languageNo == 3) {
			stageNo_load.font = ResourcesManager.instance.zhFont;
		} else if(languageNo == 4) {
			stageNo_load.font = ResourcesManager.instance.koFont;
		}

		sceneLoadPanel.SetActive(true);
		// LoadFinish is called by name, so renaming it breaks the chain.
		Invoke("LoadFinish", 3.0f);

		if(!AudioManager.pause) {
			AudioManager.instance.ChangeBGM("no");
		}
	}

	void LoadFinish() {
		sceneLoadPanel.SetActive(false);
		StartCoroutine(SweatChange());
	}

	IEnumerator SweatChange() {
		if(!AudioManager.pause) {
			AudioManager.instance.ChangeBGM("st0");
		}

		// i runs from 0 to 10 inclusive, giving 11 cycles of 0.6 s, about 6.6 s of animation.
		for (int i = 0; i <= 10; i++) {
			sweat1.SetActive(true);
			sweat2.SetActive(false);
			yield return new WaitForSeconds(0.3f);

			sweat1.SetActive(false);
			sweat2.SetActive(true);
			yield return new WaitForSeconds(0.3f);
		}

		StartCoroutine(FadeControl());
	}

	IEnumerator FadeControl() {
		fadePanel.SetActive(true);
		LeanTween.alpha(fadeRect, 1.0f, 2.0f);
		// The 3 s wait outlasts the 2 s alpha tween, so the panel is fully opaque before the scene
		// switches.
		yield return new WaitForSeconds(3.0f);

		SceneManager.LoadScene( "Stage24");
	}
}
