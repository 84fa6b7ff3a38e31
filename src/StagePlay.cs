/*
 * Starts the selected stage: it plays a sound, sets stage play mode in TetojisCore and fades into
 * the game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Common;

public class StagePlay : MonoBehaviour {

    public void OnClick()
    {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("set");

        TetojisCore.PlayMode = PLAYMODE.STAGE;
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("07_GameMain/GameMain", 1.0f);
    }
}
