/*
 * Starts closing the profile panel by setting Prof.DispFlg from 2 to 3 with a sound; otherwise it
 * does nothing.
 */
using UnityEngine;

public class Prof_Back : MonoBehaviour {

	public void OnClick () {

		Prof prof = GameObject.Find ("UI_BackGround").transform.Find ("Profile").GetComponent<Prof>();

		if (prof.DispFlg == 2) {

			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("move"  , 0f);

			prof.DispFlg = 3;
		}
	}
}
