/*
 * Shows the title screen, picks the logo from the device language and holds a loading panel while
 * an optional launch promotion loads. Update and Count2second both check AdManager's
 * awakePromoLoaded. Update shows the promotion once it has loaded. Count2second, after two
 * seconds, drops the promotion if it has not loaded yet. The start button then routes to
 * StageSelect or Opening depending on the saved FirstOpen value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class TitleManager : MonoBehaviour {
	public GameObject loadPanel;
	public Image titleLogo;

	private int languageNo;

	public GameObject awakePromoPanel;
	private bool updateCancel = false;

	void Start() {
		if(Application.systemLanguage == SystemLanguage.Japanese) {
			titleLogo.sprite = ResourcesManager.instance.logo[0];
		} else if(Application.systemLanguage == SystemLanguage.English) {
			titleLogo.sprite = ResourcesManager.instance.logo[1];
		} else if(Application.systemLanguage == SystemLanguage.ChineseSimplified) {
			titleLogo.sprite = ResourcesManager.instance.logo[2];
		} else if(Application.systemLanguage == SystemLanguage.ChineseTraditional) {
			titleLogo.sprite = ResourcesManager.instance.logo[3];
		} else if(Application.systemLanguage == SystemLanguage.Korean) {
			titleLogo.sprite = ResourcesManager.instance.logo[4];
		} else {
			// Unlisted languages fall back to logo 1, the same as English.
			titleLogo.sprite = ResourcesManager.instance.logo[1];
		}

		/* Count 2 second */
		loadPanel.SetActive(true);
		Invoke("Count2second", 2.0f);

		/* Tenjin */
		BaseTenjin instance = Tenjin.getInstance( "YOUR_TENJIN_API_KEY");
		instance.Connect();
	}

	void Update() {
		// updateCancel makes this run only once. The null check covers a panel already destroyed
		// by Count2second or the cancel tap, since a destroyed Unity object compares equal to
		// null.
		if(AdManager.instance.awakePromoLoaded && !updateCancel) {
			loadPanel.SetActive(false);
			updateCancel = true;

			if(awakePromoPanel != null) {
				awakePromoPanel.SetActive(true);
			}
		}
	}

	void Count2second() {
		if(!AdManager.instance.awakePromoLoaded) {
			loadPanel.SetActive(false);

			AdManager.instance.DestroyAwakePromotion();
			Destroy(awakePromoPanel);
		}
	}

	public void TapCancel_AwakePromo() {
		Destroy(awakePromoPanel);
		AdManager.instance.DestroyAwakePromotion();
	}

	public void TapStartBtn() {
		AdManager.instance.DestroyAwakePromotion();

		AudioManager.instance.SoundSE("SYSTEM", 0);
		loadPanel.SetActive(true);
		Invoke("AfterLoad", 0.5f);
	}

	void AfterLoad() {
		// FirstOpen reads 0 when unsaved, so a first launch goes to Opening and logs a Start
		// event; only a saved 1 goes straight to StageSelect.
		int firstOpen = PlayerPrefs.GetInt("FirstOpen");

		if(firstOpen == 1) {
			SceneManager.LoadScene( "StageSelect");
		} else {
			SceneManager.LoadScene( "Opening");

			string eventName = "userAction";
			var eventData = new Dictionary<string, object>();
			eventData.Add("Playing", "Start");
			AnalyticsEvent.Custom(eventName, eventData);
		}
	}
}
