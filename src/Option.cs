/*
 * Runs the options panel with the same DispFlg slide as Help (0 idle, 1 rising, 2 shown, 3
 * falling). A click opens it, and Option_Back or Android Escape closes it. On start it loads the
 * saved BGM and SE volumes into the two sliders and routes later slider changes to AudioManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class Option : MonoBehaviour {

	RectTransform ImageRect;
	public int DispFlg = 0;
	float WindowY ;
	Vector3 pos;

	private Slider BGMSlider;
	private Slider SESlider;

	// Use this for initialization
	void Start () {

		ImageRect = GameObject.Find ("OptionDisp").GetComponent<RectTransform>();

		pos = ImageRect.localPosition;

		DispFlg = 0;
		WindowY = 0;

		BGMSlider = GameObject.Find ("BGMSlider").GetComponent<Slider> ();
		SESlider = GameObject.Find ("SESlider").GetComponent<Slider> ();

		// The values are set before the listeners are added, so loading them doesn't call
		// ChangeBGMVolume or ChangeSEVolume; reversing the order would trigger those calls.
		BGMSlider.value = PlayerPrefs.GetFloat ("BGM_VOLUME_KEY");
		SESlider.value = PlayerPrefs.GetFloat ("SE_VOLUME_KEY");

		// Each slider change forwards the new value straight to AudioManager.
		BGMSlider.onValueChanged.AddListener((value) => {
			SingletonMonoBehaviour<AudioManager>.Instance.ChangeBGMVolume(value);
		});

		SESlider.onValueChanged.AddListener((value) => {
			SingletonMonoBehaviour<AudioManager>.Instance.ChangeSEVolume(value);
		});
	}

	public void OnClick(){

		if (DispFlg == 0) {

			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("select"  , 0f);

			WindowY = 0f;
			DispFlg = 1;
		}
	}

	// Update is called once per frame
	void Update () {

		switch (DispFlg) {
		case 1:	//ウィンドウを表示中

			// Rises 100*Common.Define.FPS per frame and snaps to 1920 on the frame after it
			// reaches it.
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
