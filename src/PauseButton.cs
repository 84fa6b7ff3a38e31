/*
 * Pause button: plays the cancel sound and pauses through Pauser.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseButton : MonoBehaviour
{
	//ボタンが押されたら呼ばれる関数
	public void OnClick()
	{
		AudioManager.Instance.PlaySE("cancel");
		Pauser.Pause();
	}
}
