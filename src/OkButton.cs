/*
 * Handles the result screen's OK button. Start requests a banner ad, plays the result BGM and
 * caches the NewKanji panel. OnClick either reveals the gained kanji or leaves the scene.
 */
using UnityEngine;
using Common;

public class OkButton : MonoBehaviour
{
	private RectTransform NewKanjiPage;

	void Start()
	{
		SingletonMonoBehaviour<AdmobManager>.Instance.RequestBanner();
		//リザルトBGMを再生
		SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("result", 0.9F);
		NewKanjiPage = GameObject.Find("NewKanji").GetComponent<RectTransform>();
	}

	/// <summary>
	/// A first click with new kanji, in PlayMode 0 or in a successful stage mission, reveals the
	/// panel and saves the kanji. Because NewSuccessKanji is then cleared, the next click takes the
	/// no-kanji path and loads another scene.
	/// </summary>
	public void OnClick()
	{
		//新規取得漢字が0以上
		if(0 < TetojisCore.NewSuccessKanji.Length)
		{
			//おかわり or ミッションかつミッション成功判定
			if(TetojisCore.PlayMode == 0 || (TetojisCore.PlayMode == PLAYMODE.STAGE && TetojisCore.isMissonSuccess))
			{
				Vector3 tmpVec = NewKanjiPage.transform.localPosition;
				//NewKanjiページを表示(1画面上部帯へズラす)
				NewKanjiPage.transform.localPosition = new Vector3(tmpVec.x, tmpVec.y+ 1920, tmpVec.z);
				
				Result_ExpGage expGage = GameObject.Find("Slider").GetComponent<Result_ExpGage>();
				// Setting this flag is what lets Result_ExpGage.Update start animating the gauge.
				expGage.ExpPlusFlg = true;
				
				//経験値上昇時の音
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("ExpUp");
				SingletonMonoBehaviour<AudioManager>.Instance.ChangeBGMVolume();
				
				/** 図鑑に漢字を追加(ここ) */
				TetojisCore.DicKanji += TetojisCore.NewSuccessKanji;
				//図鑑漢字保存
				PlayerPrefs.SetString("KanjiDic", TetojisCore.DicKanji);
				// The kanji are appended and saved under "KanjiDic" before the list is cleared.
				TetojisCore.NewSuccessKanji = string.Empty;
			}
			else
			{
				// On a failed mission the kanji are discarded without being added to the
				// dictionary.
				SingletonMonoBehaviour<AudioManager>.Instance.ChangeBGMVolume(PlayerPrefs.GetFloat("BGM_VOLUME_KEY"));
				TetojisCore.NewSuccessKanji = string.Empty;
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("set");
				SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("home", 0.9F);
				//ミッション失敗のため、ステージ選択にもどる
				TetojisCore.PlayMode = PLAYMODE.SELECT;
				SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("03_StageMode/03_StageSelect", 1.0f);
			}
		}
		else
		{
			SingletonMonoBehaviour<AudioManager>.Instance.ChangeBGMVolume(PlayerPrefs.GetFloat("BGM_VOLUME_KEY"));
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("set");
			if(TetojisCore.PlayMode == 0)
			{
				//ホーム画面へ戻る
				TetojisCore.PlayMode = PLAYMODE.SELECT;
				SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("02_Home/02_Home", 1.0f);
			}
			else
			{
				TetojisCore.PlayMode = PLAYMODE.SELECT;
				SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("home", 0.9F);
				//ステージ選択へ戻る
				SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("03_StageMode/03_StageSelect", 1.0f);
			}
		}
	}
}
