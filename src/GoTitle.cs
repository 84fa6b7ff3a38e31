/*
 * Returns to the title scene: stops the banner ad, fades the BGM out and fades into the title
 * scene.
 */
using UnityEngine;

public class GoTitle : MonoBehaviour
{
    public void OnClick()
    {
        SingletonMonoBehaviour<AdmobManager>.Instance.StopBanner();

		// BGMをしょぼす
		SingletonMonoBehaviour<AudioManager>.Instance.FadeOutBGM(1.0f);

		// タイトルへ
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("01_Title/01_Title",1.0f);
    }
}
