/*
 * Slides the help panel up and back down using a small state machine in DispFlg: 0 idle, 1 rising,
 * 2 shown, 3 falling. A click while idle resets Common.TetojisCore.StageTutorialNo and starts the
 * rise. Help_Back, or Android Escape while shown, starts the fall. Update advances WindowY and
 * places HelpDisp at its start position plus WindowY.
 */
using UnityEngine;

public class Help : MonoBehaviour {

	RectTransform ImageRect;
	public int DispFlg = 0;
	float WindowY ;
	Vector3 pos;

	// Use this for initialization
	void Start () {

		ImageRect = GameObject.Find ("HelpDisp").GetComponent<RectTransform>();

		// The base position is captured once and every frame's placement is relative to it, so
		// WindowY 0 always returns the panel to where the scene placed it.
		pos = ImageRect.localPosition;

		DispFlg = 0;
		WindowY = 0;
	}

	public void OnClick(){

        if (DispFlg == 0)
        {
            Common.TetojisCore.StageTutorialNo = 0;

            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("select"  , 0f);

		    WindowY = 0f;
		    DispFlg = 1;
        }
	}

	// Update is called once per frame
	void Update () {

		switch (DispFlg) {
		case 1:	//ウィンドウを表示中

			// A step that overshoots 1920 is snapped back to exactly 1920 on the next frame, when
			// the state becomes shown.
			if(WindowY < 1920){
				WindowY += 100 * Common.Define.FPS;
			}
			else{
				DispFlg = 2;
				WindowY = 1920;
			}
			break;

		case 3:	//ウィンドウを最小化中

			if(WindowY > 0 ){
				// Falls twice as far per frame as it rises, and any overshoot below 0 snaps to 0
				// on the next frame.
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
