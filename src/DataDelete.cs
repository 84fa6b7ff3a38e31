/*
 * Drives the title screen. On start it plays the title sound and caches the data-delete
 * confirmation window and the blinking AlphaImage. A click plays a sound and shifts the
 * confirmation window up 1920 units, which DataDelete_No and DataDelete_OK undo. Each frame it
 * pulses the image's alpha, and on Android it lets Escape raise the quit prompt.
 */
using UnityEngine;
using System.Security;
using System.Security.Cryptography;
using UnityEngine.UI;

public class DataDelete : MonoBehaviour {
	private RectTransform ImageRect;
	private GameObject PushTitle;

	/// <summary>
	/// alpha moves between 0 and 255 in steps of 2.5 per frame, and alphaR holds the direction: -1
	/// falling, +1 rising.
	/// </summary>
	private float alpha;
	private float alphaR;

	// Use this for initialization
	void Start () {

		alpha = 255;
		alphaR = -1;

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("title"  , 0f);

		ImageRect = GameObject.Find ("DataDelete_YesNo").GetComponent<RectTransform>();

		PushTitle = GameObject.Find ("TitleBackGround").transform.Find ("PlayGame").transform.Find ("AlphaImage").gameObject;
	}

	public void OnClick(){

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("set"  , 0f);

		Vector3 pos = ImageRect.localPosition;
		ImageRect.localPosition = new Vector3 (pos.x, pos.y + 1920f, pos.z);
	}

	// Update is called once per frame
	void Update () {

		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyUp (KeyCode.Escape)) {

				RectTransform ImageRect = GameObject.Find ("BackKeyWindow").GetComponent<RectTransform>();

				// Shifts only while the window's world y is below zero, so further Escape presses
				// don't push an already raised window higher.
				if (0 > ImageRect.position.y) {
					ImageRect.localPosition = new Vector3 (ImageRect.localPosition.x, ImageRect.localPosition.y + 1920f, ImageRect.localPosition.z);
				}
			}
		}

		alpha += alphaR * 2.5f;

		// Starting at 255, alpha reaches 0 after 102 frames and the sign flips. It then climbs
		// back to 255 after another 102 frames, where it flips again.
		if (1 > alpha || 254 < alpha ) {
			alphaR *= -1;
		}

		Common.TetojisCore.ChangeColor (PushTitle, 255f, 255f, 255f, alpha);
	}
}
