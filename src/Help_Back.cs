/*
 * Starts closing the help panel by switching Help.DispFlg from shown (2) to falling (3); it does
 * nothing in other states.
 */
using UnityEngine;
using UnityEngine.UI;

public class Help_Back : MonoBehaviour {

	public void OnClick () {
				
		Help help = GameObject.Find ("UI_BackGround").transform.Find ("Help").GetComponent<Help>();
		if (help.DispFlg == 2) {

			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("move"  , 0f);

			help.DispFlg = 3;
		}
	}
}
