/*
 * Confirms deletion: plays a sound, wipes every PlayerPrefs key and raises Window2 by 1920 units,
 * which DataDelete_OK later lowers.
 */
using UnityEngine;

public class DataDelete_Yes : MonoBehaviour {
	private RectTransform ImageRect;

	// Use this for initialization
	void Start () {
		ImageRect = GameObject.Find ("Window2").GetComponent<RectTransform>();
	}

	public void OnClick(){

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("select"  , 0f);

		// Once UserName is gone, the next StartButton click opens the name-entry window instead of
		// going home.
		PlayerPrefs.DeleteAll ();

		Vector3 pos = ImageRect.localPosition;
		ImageRect.localPosition = new Vector3 (pos.x, pos.y + 1920f, pos.z);
	}
}
