/*
 * Dismisses both data-delete windows after deletion. It plays a sound and shifts DataDelete_YesNo
 * and Window2 each down 1920 units, undoing the raises made by DataDelete and DataDelete_Yes; both
 * references are cached in Start.
 */
using UnityEngine;

public class DataDelete_OK : MonoBehaviour {
	private RectTransform ImageRect;
	private RectTransform ImageRect2;

	// Use this for initialization
	void Start () {
		ImageRect = GameObject.Find ("DataDelete_YesNo").GetComponent<RectTransform>();
		ImageRect2 = GameObject.Find ("Window2").GetComponent<RectTransform>();
	}

	public void OnClick(){

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("select"  , 0f);

		Vector3 pos = ImageRect.localPosition;
		ImageRect.localPosition = new Vector3 (pos.x, pos.y - 1920f, pos.z);

		pos = ImageRect2.localPosition;
		ImageRect2.localPosition = new Vector3 (pos.x, pos.y - 1920f, pos.z);
	}
}
