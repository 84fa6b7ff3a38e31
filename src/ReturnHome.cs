/*
 * Handles the return button: plays a sound effect, sets the play mode to SELECT and fades to a
 * scene. From stage mode it goes to the stage-select scene and switches the background music to
 * the home track. From any other mode it goes to the home scene.
 */
using UnityEngine;

public class ReturnHome : MonoBehaviour {

	public void OnClick()
	{
		SingletonMonoBehaviour< AudioManager >.Instance.PlaySE("set", 0);

		//-------------------------------
		// ステージ以外はHomeへ
		//-------------------------------
		if( Common.TetojisCore.PlayMode == Common.PLAYMODE.STAGE ){
			// ボリームを保存位してから変換
			SingletonMonoBehaviour<AudioManager>.Instance.ChangeBGMVolume( PlayerPrefs.GetFloat ("BGM_VOLUME_KEY") );

			// ステージモードでステージセレクトへリターン
			Common.TetojisCore.PlayMode = Common.PLAYMODE.SELECT;

			// BGM変更
			SingletonMonoBehaviour< AudioManager >.Instance.PlayBGM("home", 0.9f);
				
			// シーン遷移
			SingletonMonoBehaviour< FadeManager >.Instance.LoadLevel("03_StageMode/03_StageSelect", 1);
		}else{
			// ボリームを保存位してから変換
			if( Common.TetojisCore.PlayMode < Common.PLAYMODE.SELECT ){
				SingletonMonoBehaviour<AudioManager>.Instance.ChangeBGMVolume( PlayerPrefs.GetFloat ("BGM_VOLUME_KEY") );
			}
			
			// シーン遷移
			Common.TetojisCore.PlayMode = Common.PLAYMODE.SELECT;
			SingletonMonoBehaviour< FadeManager >.Instance.LoadLevel("02_Home/02_Home", 1);
		}
	}
}
