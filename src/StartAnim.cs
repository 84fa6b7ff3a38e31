/*
 * Handlers for the start animation. One plays the start sound. OnAnimationFinish starts the game
 * BGM, sets GamePlayFlg so TimerManager begins counting, stops the banner and destroys this
 * object.
 */
using UnityEngine;
using Common;

public class StartAnim : MonoBehaviour
{
	private void PlayStartSE()
	{
		AudioManager.Instance.PlaySE("start_stop");
	}
	
	private void OnAnimationFinish()
	{
		AudioManager.Instance.PlayBGM("game", 0.9f);
		TetojisCore.GamePlayFlg	= true;
		AdmobManager.Instance.StopBanner();
		
		Destroy(gameObject);
	}
}
