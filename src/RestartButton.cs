/*
 * Restart button: calls Pauser.Resume with its third argument set to true and plays no sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestartButton : MonoBehaviour
{
	//ボタンが押されたら呼ばれる関数
	public void OnClick()
	{
		Pauser.Resume(false, false, true);
	}
}
