/*
 * Plays the page sound and fades into the dictionary scene.
 */
using UnityEngine;

public class DictionaryPlayButton : MonoBehaviour {

	public void OnClick () {

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("page"  , 0f);

		// 図鑑モードへ
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("06_Dictionary/06_Dictionary",1.0f);
	}
}
