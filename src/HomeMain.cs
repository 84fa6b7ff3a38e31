/*
 * Runs the home screen. On start it requests the banner ad, plays the home BGM, sets the news
 * teaser text, and either removes the first-play intro or caches its text box. Each frame it types
 * the two-part first-play talk, gated by talkCnt and advanced by FirstPlayTalkButton, and
 * refreshes the high-score label. On Android it lets Escape raise the quit prompt, but only when
 * the profile, help and option panels are all idle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HomeMain : MonoBehaviour {
	
	Text txt;
	Text FirstMSG;
	Text NewsMSG;

	EventSystem eventSystem;

	/// <summary>
	/// Talk stage: 0 types the first message, 1 waits for a click, 2 restarts the typer, 3 types
	/// the second message, 4 waits again, and 5 is finished.
	/// </summary>
	public int talkCnt=0;

	// Use this for initialization
	void Start () {

        SingletonMonoBehaviour<AdmobManager>.Instance.RequestBanner();

        eventSystem = FindObjectOfType<EventSystem> ();

		txt = GameObject.Find ("TimeModePlay").transform.Find ("HighScore").GetComponent<Text>();

		SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM ("home"  , 0.9f);

		NewsMSG = GameObject.Find ("NewMSGKakitori").transform.Find ("NewMSG").transform.Find ("Text").GetComponent<Text>();

		// A News value above 3 means an unread notice: StartButton and NameOkButton set it to 4,
		// and NewsButton sets it to 3 once read.
		if (3 < PlayerPrefs.GetInt ("News")) {
			NewsMSG.text = "<color=red>お知らせがあるぞ！</color>";
		}
		else
		{
			NewsMSG.text = "Switch版が出たぞ。";
		}

		// FirstPlay is 1 right after name entry and a missing key reads as 0, so only a value
		// above 1 skips the intro.
		if (1 < PlayerPrefs.GetInt ("FirstPlay")) {
			Destroy (GameObject.Find ("FirstPlay"));
			Destroy (GameObject.Find ("FirstPlayButton"));
		} else {
			FirstMSG = GameObject.Find ("FirstPlay").transform.Find ("TextBoard").transform.Find ("Text").GetComponent<Text>();
		}

		Common.TetojisCore.TalkSystemInit ();

		talkCnt = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Runs while FirstPlay is 1 or less, matching the Start branch that kept FirstMSG.
		if (1 >= PlayerPrefs.GetInt ("FirstPlay")) {
			// The talk advances only while UI input is enabled.
			if (eventSystem.enabled) {
				switch (talkCnt) {
				case 0:
					// TalkSystem is called every frame, and a true return moves the talk to the
					// wait stage.
					if (Common.TetojisCore.TalkSystem (FirstMSG, "入学おめでとう。\n担任のカキトリだ。\n\nこれからよろしくな。")) {
						talkCnt = 1;
					}
					break;

				case 2:

					Common.TetojisCore.TalkSystemInit ();
					talkCnt = 3;

					break;

				case 3:
					if (Common.TetojisCore.TalkSystem (FirstMSG, "早速だが、授業を始める。\n\n教科書を開いてくれ。")) {
						talkCnt = 4;
					}
					break;
				}
			}
		}

		if (Application.platform == RuntimePlatform.Android) {
			if (eventSystem.enabled) {
				if (Input.GetKeyUp (KeyCode.Escape)) {
				
					RectTransform ImageRect = GameObject.Find ("BackKeyWindow").GetComponent<RectTransform>();

					Prof prof = GameObject.Find ("UI_BackGround").transform.Find ("Profile").GetComponent<Prof>();
					Help help = GameObject.Find ("UI_BackGround").transform.Find ("Help").GetComponent<Help>();
					Option option = GameObject.Find ("UI_BackGround").transform.Find ("Option").GetComponent<Option>();

					if (prof.DispFlg == 0 && help.DispFlg == 0 && option.DispFlg == 0) {
						// Shifts only while the quit window's world y is below 5, so it is raised
						// once; BackKey_GameEndNo lowers it again.
						if (5 > ImageRect.position.y) {
							ImageRect.localPosition = new Vector3 (ImageRect.localPosition.x, ImageRect.localPosition.y + 1920f, ImageRect.localPosition.z);
						}
					}
				}
			}
		}

		// Read every frame, so a score saved elsewhere appears without reloading the scene.
		txt.text = PlayerPrefs.GetInt ("HighScore").ToString()+"点";
	}
}
