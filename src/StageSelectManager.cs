/*
 * Builds and drives the stage-select screen. Awake reads the saved CLEAR progress, unlocks and
 * marks the 24 stage buttons, and jumps the sliding button panel to the page holding the newest
 * unlocked stage. Paging is animated in FixedUpdate: the arrow taps only set a flag, and each
 * fixed step moves the panel until one page has passed, after which viewNo, the arrows and the
 * page label are refreshed. Start localises the button texts and fonts from ResourcesManager and
 * restores the sound icon and NEW badges. The other handlers open panels, load scenes, open links
 * or toggle sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class StageSelectManager : MonoBehaviour {
	public GameObject rightBtn;
	public GameObject leftBtn;
	public GameObject stageBtnPanel;
	public Text pageNoText;
	public GameObject loadPanel;
	public GameObject blockPanel;
	public Image[] stageBtns;

	private bool rightBtnTapped = false;
	private bool leftBtnTapped = false;
	private float moveValue = 0;
	private int clearStageNo;
	private int openOK;
	private int viewNo = 1;

	private int languageNo;
	public Text picBtnText;
	public Text itemBtnText;
	public Text appsBtnText;
	public Text setBtnText;

	public GameObject picNew;
	public GameObject itemNew;

	public GameObject appsPanel;
	public Text appsSuggestText;

	public GameObject setPanel;
	public Image soundBtn;
	public Sprite soundOn;
	public Sprite soundOff;

	public GameObject policyPanel;
	public Text policyHeaderText;
	public Text policyText;

	private TextAsset policyTextFile;

	private void Awake() {
		clearStageNo = PlayerPrefs.GetInt( "CLEAR", 0);

		// openOK lags one behind CLEAR. With CLEAR = 5, buttons 0 to 5 can be tapped but only 0 to
		// 4 show the OK mark, so the newest unlocked stage has none.
		openOK = clearStageNo - 1;

		// stageBtns needs at least 24 entries. Button i is tappable when i <= CLEAR, so a save
		// with CLEAR 0 opens only button 0.
		for(int i = 0; i <= 23; i++) {
			bool tapOK;
			if(clearStageNo < i) {
				tapOK = false;
			} else {
				tapOK = true;
				stageBtns[i].color = new Color(255, 255, 255, 255);
			}

			stageBtns[i].GetComponent<EventTrigger>().enabled = tapOK;
		}

		for(int i = 0; i <= 23; i++) {
			bool okShow;
			if(openOK < i) {
				okShow = false;
			} else {
				okShow = true;
			}

			// Each stage button must have a child named OK for this lookup.
			var openOKObj = stageBtns[i].transform.Find( "OK").gameObject;

			openOKObj.SetActive(okShow);
		}

		viewNoCheck();   
	}

	void Start () {
		if(!AudioManager.pause) {
			soundBtn.sprite = soundOn;
		} else {
			soundBtn.sprite = soundOff;
		}

		// A badge shows only when its flag is 1; AfterLoad resets the flag when that library is
		// opened.
		if(PlayerPrefs.GetInt("PIC_NEW") == 1) {
			picNew.SetActive(true);
		}

		if(PlayerPrefs.GetInt("ITEM_NEW") == 1) {
			itemNew.SetActive(true);
		}

		languageNo = ResourcesManager.instance.languageNo;
		picBtnText.text = ResourcesManager.instance.headerText_picLib[languageNo];
		itemBtnText.text = ResourcesManager.instance.headerText_itemLib[languageNo];
		appsBtnText.text = ResourcesManager.instance.appsText[languageNo];
		setBtnText.text = ResourcesManager.instance.settingText[languageNo];

		// Languages 2 and 3 use zhFont and language 4 uses koFont, each with its own suggestion
		// text size. Other languages keep the scene's fonts.
		if(languageNo == 2 || languageNo == 3) {
			var zhFont = ResourcesManager.instance.zhFont;

			picBtnText.font = zhFont;
			itemBtnText.font = zhFont;
			appsBtnText.font = zhFont;
			setBtnText.font = zhFont;
			appsSuggestText.font = zhFont;

			appsSuggestText.fontSize = 45;
		} else if(languageNo == 4) {
			var koFont = ResourcesManager.instance.koFont;

			picBtnText.font = koFont;
			itemBtnText.font = koFont;
			appsBtnText.font = koFont;
			setBtnText.font = koFont;
			appsSuggestText.font = koFont;

			appsSuggestText.fontSize = 40;
		}
	}

	private void viewNoCheck() {
		// Pages sit 720 units apart. For example, CLEAR 13 falls in 12 to 17, which selects page 3
		// at x = -360. A CLEAR above 24 matches no branch, so viewNo stays 1 and the panel keeps
		// its scene position.
		if(clearStageNo < 6) {
			viewNo = 1;
			stageBtnPanel.transform.localPosition = new Vector3(1080, 0, 0);
		} else if(6 <= clearStageNo && clearStageNo < 12) {
			viewNo = 2;
			stageBtnPanel.transform.localPosition = new Vector3(360, 0, 0);
		} else if(12 <= clearStageNo && clearStageNo < 18) {
			viewNo = 3;
			stageBtnPanel.transform.localPosition = new Vector3(-360, 0, 0);
		} else if(18 <= clearStageNo && clearStageNo <= 24) {
			viewNo = 4;
			stageBtnPanel.transform.localPosition = new Vector3(-1080, 0, 0);
		}

		// BtnManager also hides blockPanel, then the arrows and label are set for the chosen page.
		BtnManager();
		RefreshPageNo();
	}

	/// <summary>
	/// Each fixed step slides the panel 72 units. After 10 steps, 720 units or exactly one page,
	/// the flag and counter reset and viewNo moves by one. blockPanel stays active during the
	/// slide, and BtnManager hides it again.
	/// </summary>
	private void FixedUpdate() {
		if(rightBtnTapped && moveValue < 10) {
			// The right arrow moves the panel left, toward higher-numbered pages.
			stageBtnPanel.transform.localPosition += new Vector3(-72, 0, 0);
			moveValue++;

			blockPanel.SetActive(true);
		} else if(rightBtnTapped && moveValue >= 10) {
			rightBtnTapped = false;
			moveValue = 0;

			viewNo++;
			BtnManager();
			RefreshPageNo();
		}

		if(leftBtnTapped && moveValue < 10) {
			stageBtnPanel.transform.localPosition += new Vector3(72, 0, 0);
			moveValue++;

			blockPanel.SetActive(true);
		} else if(leftBtnTapped && moveValue >= 10) {
			leftBtnTapped = false;
			moveValue = 0;

			viewNo--;
			BtnManager();
			RefreshPageNo();
		}
	}

	private void BtnManager() {
		blockPanel.SetActive(false);

		// Page 1 hides the left arrow and page 4 hides the right arrow, so arrow taps keep viewNo
		// within 1 to 4.
		if(viewNo == 1) {
			rightBtn.SetActive(true);
			leftBtn.SetActive(false);
		} else if(viewNo == 4) {
			rightBtn.SetActive(false);
			leftBtn.SetActive(true);
		} else {
			rightBtn.SetActive(true);
			leftBtn.SetActive(true);
		}
	}

	private void RefreshPageNo() {
		// The label always shows a total of 4, for example "3 / 4".
		pageNoText.text = viewNo + " / 4";
	}

	public void TapRightBtn() {
		rightBtnTapped = true;
	}

	public void TapLeftBtn() {
		leftBtnTapped = true;
	}

	public void TapSelectNo(int stageNo) {
		// The scene name is built from the number, so 12 loads Stage12; each stage scene must
		// follow that naming.
		SceneManager.LoadScene( "Stage" + stageNo);
	}
	
	/* Top Panel */
	public void TapOpeningBtn() {
		SceneManager.LoadScene("Opening");
		AudioManager.instance.SoundSE("SYSTEM", 0);
	}

	public void TapAlbumBtn() {
		loadPanel.SetActive(true);
		StartCoroutine(AfterLoad("pic"));
	}

	public void TapItemBtn() {
		loadPanel.SetActive(true);
		StartCoroutine(AfterLoad("item"));
	}

	IEnumerator AfterLoad(string btn) {
		AudioManager.instance.SoundSE("SYSTEM", 0);
		yield return new WaitForSeconds(0.3f);

		// LoadScene takes effect when the frame ends, so the NEW flag below is still cleared
		// before the scene changes.
		if(btn == "pic") {
			SceneManager.LoadScene( "PictureLibrary");

			if(picNew) {
				PlayerPrefs.SetInt( "PIC_NEW", 0);
				picNew.SetActive(false);
			}
		} else if(btn == "item") {
			SceneManager.LoadScene( "ItemLibrary");

			if(itemNew) {
				PlayerPrefs.SetInt( "ITEM_NEW", 0);
				itemNew.SetActive(false);
			}
		}
	}

	/* Bottom Panel */
	public void TapAppsBtn() {
		appsPanel.SetActive(true);
		appsSuggestText.text = ResourcesManager.instance.appsSuggestText[languageNo];
		AudioManager.instance.SoundSE("SYSTEM", 0);
	}

	public void TapHpBtn() {
		Application.OpenURL(ResourcesManager.instance.eurekaURL);

		// Logs a userAction analytics event tagged with the link that was opened.
		string eventName = "userAction";
		var eventData = new Dictionary<string, object>();
		eventData.Add("Playing", "HP");
		AnalyticsEvent.Custom(eventName, eventData);
	}

	public void TapFollowBtn() {
		Application.OpenURL("https://social.example/puzzle_studio?lang=ja");

		string eventName = "userAction";
		var eventData = new Dictionary<string, object>();
		eventData.Add("Playing", "Twitter");
		AnalyticsEvent.Custom(eventName, eventData);
	}

	public void TapReviewBtn() {
		Application.OpenURL(ResourcesManager.instance.googlePlayURL);
	}

	public void TapAppsCancel() {
		appsPanel.SetActive(false);
		AudioManager.instance.SoundSE("SYSTEM", 3);
	}

	/* Setting Panel */
	public void TapSetBtn() {
		setPanel.SetActive(true);
		AudioManager.instance.SoundSE("SYSTEM", 0);
	}

	public void TapSetCancel() {
		setPanel.SetActive(false);
		AudioManager.instance.SoundSE("SYSTEM", 3);
	}

	public void TapSoundBtn() {
		// Flips the shared AudioManager.pause flag, which the stage scenes check before changing
		// BGM. Turning sound back on also restarts the normal BGM.
		if(!AudioManager.pause) {
			AudioManager.pause = true;
			AudioManager.audioSource.Stop();

			soundBtn.sprite = soundOff;
		} else if(AudioManager.pause) {
			AudioManager.pause = false;
			AudioManager.audioSource.Play();
			AudioManager.instance.ChangeBGM("normal");

			soundBtn.sprite = soundOn;
		}
	}

	public void TapInfoBtn() {
		// Only language 0 uses policy entry 0; every other language shares entry 1 and a 65-point
		// policy text.
		if(languageNo == 0) {
			policyHeaderText.text = ResourcesManager.instance.policyHeader[0];
			policyTextFile = ResourcesManager.instance.policyTextFile[0];
		} else {
			policyHeaderText.text = ResourcesManager.instance.policyHeader[1];
			policyTextFile = ResourcesManager.instance.policyTextFile[1];

			policyText.fontSize = 65;
		}

		policyText.text = policyTextFile.text;

		policyPanel.SetActive(true);
	}

	public void TapPolicyOkBtn() {
		policyPanel.SetActive(false);
		setPanel.SetActive(false);

		AudioManager.instance.SoundSE("SYSTEM", 0);
	}
}
