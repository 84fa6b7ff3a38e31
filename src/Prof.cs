/*
 * Runs the profile panel with the same DispFlg slide as Help (0 idle, 1 rising, 2 shown, 3
 * falling), closed by Prof_Back or Android Escape. The user name is written once in Start. High
 * score, max chain and kanji count are read from PlayerPrefs at each opening, so values saved
 * since the last open appear.
 */
using UnityEngine;
using UnityEngine.UI;

public class Prof : MonoBehaviour {

	RectTransform ImageRect;
	Text txt;
	Text highScore;
	Text dicKanji;
	Text chain;
	public int DispFlg;
	float WindowY;
	Vector3 pos;

	// Use this for initialization
	void Start () {

		ImageRect = GameObject.Find ("ProfDisp").GetComponent<RectTransform>();
		pos = ImageRect.localPosition;

		txt = GameObject.Find ("Prof_UserName").GetComponent<Text>();
		// Read only once here; NameChangeOKButton updates this label directly after a rename.
		txt.text = PlayerPrefs.GetString ("UserName");

		highScore = GameObject.Find ("Prof_HighScore").GetComponent<Text>();
		dicKanji = GameObject.Find ("Prof_SuccessKanjiNum").GetComponent<Text>();
		chain = GameObject.Find ("Prof_MaxChain").GetComponent<Text>();

		DispFlg = 0;
		WindowY = 0;
	}

	public void OnClick(){

		if (DispFlg == 0) {

			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("select"  , 0f);

			highScore.text = PlayerPrefs.GetInt ("HighScore").ToString () + "点";
			chain.text = PlayerPrefs.GetInt ("MaxChain").ToString () + "連鎖";
			// The kanji count is the character length of the KanjiDic string; for example, a
			// three-character string shows 3.
			dicKanji.text = PlayerPrefs.GetString ("KanjiDic").Length.ToString () + "文字";
			WindowY = 0f;
			DispFlg = 1;
		}
	}

	// Update is called once per frame
	void Update () {

        switch (DispFlg) {
		case 1:	//ウィンドウを表示中

            if (WindowY < 1920)
            {
                WindowY += 100 * Common.Define.FPS;
            } else{
				DispFlg = 2;
				WindowY = 1920;
			}
			break;

		case 3:	//ウィンドウを最小化中

			if(WindowY > 0 ){
				WindowY -= 200 * Common.Define.FPS;
			}
			else{
				DispFlg = 0;
				WindowY = 0;
			}
			break;
		}

		// Placed every frame, even while idle, at the start position plus WindowY.
		ImageRect.localPosition = new Vector3(pos.x , pos.y + WindowY , pos.z);

		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyUp (KeyCode.Escape) && DispFlg == 2) {
				DispFlg = 3;
			}
		}
	}
}
