/*
 * Advances HomeMain's first-play talk. A click moves talkCnt from 1 to 2, or from 4 to 5 and also
 * removes FirstPlayButton; any other value is ignored.
 */
using UnityEngine;

public class FirstPlayTalkButton : MonoBehaviour {

	HomeMain homeMain;

	public void OnClick () {

		homeMain = GameObject.Find ("HomeMain").GetComponent<HomeMain>();

		if (homeMain.talkCnt == 1) {
			homeMain.talkCnt = 2;
		}
		else if(homeMain.talkCnt == 4)
		{
			homeMain.talkCnt = 5;

			Destroy(GameObject.Find("FirstPlayButton"));
		}
	}
}
