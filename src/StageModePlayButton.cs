/*
 * Plays the page sound and fades into the stage-select scene.
 */
using UnityEngine;

public class StageModePlayButton : MonoBehaviour {

	public void OnClick () {

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("page"  , 0f);

		// ステージモードへ
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("03_StageMode/03_StageSelect",1.0f);
	}
}
