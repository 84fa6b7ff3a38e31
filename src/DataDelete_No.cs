/*
 * Cancels the data-delete prompt. It plays a sound and shifts DataDelete_YesNo back down 1920
 * units, undoing DataDelete's click.
 */
using UnityEngine;

public class DataDelete_No : MonoBehaviour {
	private RectTransform ImageRect;

	// Use this for initialization
	void Start () {
		ImageRect = GameObject.Find ("DataDelete_YesNo").GetComponent<RectTransform>();
	}

	public void OnClick(){

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("select"  , 0f);

		Vector3 pos = ImageRect.localPosition;
		ImageRect.localPosition = new Vector3 (pos.x, pos.y - 1920f, pos.z);
	}
}
