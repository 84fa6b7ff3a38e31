/*
 * Starts closing whichever news panel is shown. It checks the NewsButton on NewMSGKakitori first,
 * then the one under HelpDisp/NewsDispButton, and moves the first one found in state 2 to state 3
 * with a sound.
 */
using UnityEngine;

public class News_Back : MonoBehaviour {

	public void OnClick () {

		NewsButton newsbutton = GameObject.Find ("NewMSGKakitori").GetComponent<NewsButton>();

		if (newsbutton.DispFlg == 2) {

			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("move"  , 0f);

			newsbutton.DispFlg = 3;
		}
		else{
			newsbutton = GameObject.Find ("HelpDisp").transform.Find ("NewsDispButton").GetComponent<NewsButton>();

			if (newsbutton.DispFlg == 2) {

				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("move"  , 0f);

				newsbutton.DispFlg = 3;
			}
		}
	}
}
