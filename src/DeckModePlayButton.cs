/*
 * Plays the page sound and fades into the deck-building scene.
 */
using UnityEngine;

public class DeckModePlayButton : MonoBehaviour {

	public void OnClick () {

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("page"  , 0f);

		// 編成モードへ
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("05_DeckSet/05_DeckSet",1.0f);
	}
}
