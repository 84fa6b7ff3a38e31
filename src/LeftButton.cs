/*
 * Left move button: when neither pause nor effect pause is active, it plays the move sound and
 * raises SpeedUpL on the scene's GameMain.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LeftButton : MonoBehaviour
{
	private GameMain piece;
	
	//ボタンが押されたら呼ばれる関数
	public void OnClick()
	{
		if (Pauser.GetPauseFlg() == false && Pauser.GetEffPauseFlg() == false)
		{
			AudioManager.Instance.PlaySE("move");
			piece = GameObject.Find("GameMain").GetComponent<GameMain>();	//GameMainからpieceを取得
			piece.SpeedUpL = true;
		}
	}
}
