/*
 * Runs the teacher news bubble and the news panel. With an unread notice (News above 3), a click
 * opens NewsDisp and marks it read by setting News to 3. Otherwise each click counts up touchNum
 * and shows a teasing line. Help_OnClick opens the panel without those checks. The panel uses
 * Help's DispFlg states (0 idle, 1 rising, 2 shown, 3 falling), and News_Back or Android Escape
 * starts the fall.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewsButton : MonoBehaviour {

    RectTransform ImageRect;
    Text NewsMSG;

    public int DispFlg = 0;
    float WindowY;
    Vector3 pos;

    /// <summary>
    /// Counts taps since the scene started; it isn't stored, so it resets on each visit.
    /// </summary>
    int touchNum;

    // Use this for initialization
    void Start() {

        ImageRect = GameObject.Find("NewsDisp").GetComponent<RectTransform>();

        pos = ImageRect.localPosition;

        DispFlg = 0;
        WindowY = 0;
        touchNum = 0;

        NewsMSG = GameObject.Find("NewMSGKakitori").transform.Find("NewMSG").transform.Find("Text").GetComponent<Text>();
    }

    public void OnClick()
    {
        // The bird sound plays on every click, before the branch.
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("bird", 0f);

        if (3 < PlayerPrefs.GetInt("News")) {
            
            if (DispFlg == 0)
            {
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("select", 0f);

                WindowY = 0f;
                DispFlg = 1;

                // Setting 3 stops later clicks from reopening the panel and makes HomeMain show
                // the plain teaser the next time it starts.
                PlayerPrefs.SetInt("News", 3);
            }
        }
        else
        {
            touchNum++;

            // touchNum is incremented first, so the first tap is 1. Taps 5 to 13, 16 to 23 and 26
            // onward all fall to the default line.
            switch (touchNum)
            {
                case 0:
                case 1:

                    NewsMSG.text = "気安くさわるな。";

                break;

                case 2:

                    NewsMSG.text = "おい。";

                break;

                case 3:

                    NewsMSG.text = "先生だぞ。";

                break;

                case 4:

                    NewsMSG.text = "反省文書くか？";

                break;

                case 14:
                case 15:

                    NewsMSG.text = "しつこいぞ。";

                break;

                case 24:
                case 25:

                    NewsMSG.text = "ヒマなのか？";

                break;

                default:

                    NewsMSG.text = "・・・。";

                break;
            }
        }
    }

    public void Help_OnClick()
    {

        // Unlike OnClick, this plays no bird sound, ignores News and leaves touchNum unchanged.
        if (DispFlg == 0)
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("select", 0f);

            WindowY = 0f;
            DispFlg = 1;
        }
    }

    // Update is called once per frame
    void Update () {

		switch (DispFlg) {
		case 0:	//ウィンドウを閉じている時は位置を動かさない
			// Returning here skips both the placement and the Escape check while the panel is
			// closed.
			return;

		case 1:	//ウィンドウを表示中

			if(WindowY < 1920){
				WindowY += 100 * Common.Define.FPS;
			}
			else{
                // Once the panel is fully raised, the bubble text is replaced with the no-news
                // line.
                NewsMSG.text = "お知らせは無いぞ。";

                DispFlg = 2;
				WindowY = 1920;
			}
			break;

		case 3:	//ウィンドウを最小化中

			if(WindowY > 0 ){
                // Falls at twice the rising step, and any overshoot below 0 snaps to 0 on the next
                // frame.
                WindowY -= 200 * Common.Define.FPS;
            }
			else{
				DispFlg = 0;
				WindowY = 0;
			}
			break;
		}

		ImageRect.localPosition = new Vector3(pos.x , pos.y + WindowY , pos.z);

		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyUp (KeyCode.Escape) && DispFlg == 2) {
				DispFlg = 3;
			}
		}
	}
}
