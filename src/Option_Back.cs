/*
 * Starts closing the options panel by moving Option.DispFlg from shown (2) to falling (3); other
 * states are left unchanged.
 */
using UnityEngine;

public class Option_Back : MonoBehaviour {

	public void OnClick () {

		Option option = GameObject.Find ("UI_BackGround").transform.Find ("Option").GetComponent<Option>();

		if (option.DispFlg == 2) {

			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("move"  , 0f);

			option.DispFlg = 3;
		}
	}
}
