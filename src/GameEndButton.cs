/*
 * On click, plays the select sound, shows an interstitial ad, sets play mode to SELECT and fades
 * to the home scene.
 */
using UnityEngine;

public class GameEndButton : MonoBehaviour
{

    public void OnClick()
    {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("select", 0);
        SingletonMonoBehaviour<AdmobManager>.Instance.interstitialShow();
        Common.TetojisCore.PlayMode = Common.PLAYMODE.SELECT;
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("02_Home/02_Home", 1f);
    }
}
