/*
 * Plays the page sound and fades into the time-mode scene.
 */
using UnityEngine;

public class TimeModePlayButton : MonoBehaviour {

	public void OnClick () {

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("page"  , 0f);

		// タイムモードへ
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("04_TimeMode/04_TimeMode",1.0f);
	}
}
