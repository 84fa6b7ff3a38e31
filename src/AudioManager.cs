/*
 * Plays the background music and sound effects from Resources (BGM/name, SE/name). One instance
 * persists across scenes. The volumes start from the saved ones (1 when none is saved); the Option
 * sliders change and save them, while the ad and the result screen lower the music unsaved.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : SingletonMonoBehaviour<AudioManager>
{
	const float BGM_DOWN_RATE = 0.3f;		// SE再生中のBGM音量の割合

	AudioSource bgmSource;
	List<AudioSource> seSources = new List<AudioSource>();

	float bgmVolume;
	float seVolume;

	string nextBGMName;		// フェードアウト後に流すBGM
	bool isFadeOut;
	float fadeSeconds;

	//シーンが切り替わっても破棄されない
	void Awake()
	{
		if (this != Instance)
		{
			Destroy(this);
			return;
		}

		DontDestroyOnLoad(this.gameObject);

		bgmVolume = PlayerPrefs.GetFloat("BGM_VOLUME_KEY", 1f);
		seVolume = PlayerPrefs.GetFloat("SE_VOLUME_KEY", 1f);

		bgmSource = gameObject.AddComponent<AudioSource>();
		bgmSource.loop = true;
		bgmSource.volume = bgmVolume;
	}

	void Update()
	{
		if (!isFadeOut)
		{
			return;
		}

		bgmSource.volume -= (fadeSeconds > 0f) ? bgmVolume * Time.deltaTime / fadeSeconds : bgmSource.volume;

		if (bgmSource.volume <= 0f)
		{
			isFadeOut = false;
			bgmSource.Stop();
			bgmSource.volume = bgmVolume;

			if (nextBGMName != null)
			{
				StartBGM();
			}
		}
	}

	//BGMの再生（流れているBGMをフェードアウトしてから）
	public void PlayBGM(string bgmName, float fadeTime)
	{
		//同じBGMが流れていれば何もしない
		if (bgmSource.isPlaying && bgmSource.clip.name == bgmName && !isFadeOut)
		{
			return;
		}

		nextBGMName = bgmName;

		if (bgmSource.isPlaying)
		{
			FadeOutBGM(fadeTime);
		}
		else
		{
			StartBGM();
		}
	}

	void StartBGM()
	{
		bgmSource.clip = Resources.Load<AudioClip>("BGM/" + nextBGMName);
		bgmSource.Play();
		nextBGMName = null;
	}

	//BGMのフェードアウト
	public void FadeOutBGM(float fadeTime)
	{
		fadeSeconds = fadeTime;
		isFadeOut = bgmSource.isPlaying;
	}

	//SEの再生
	public void PlaySE(string seName, float delay = 0f)
	{
		AudioSource source = seSources.Find(s => !s.isPlaying);

		if (source == null)
		{
			source = gameObject.AddComponent<AudioSource>();
			seSources.Add(source);
		}

		source.clip = Resources.Load<AudioClip>("SE/" + seName);
		source.volume = seVolume;
		source.PlayDelayed(delay);
	}

	//SEが再生中か
	public bool IsPlaySE()
	{
		return seSources.Exists(s => s.isPlaying);
	}

	//BGM音量の変更（保存する）
	public void ChangeBGMVolume(float volume)
	{
		bgmVolume = volume;
		bgmSource.volume = volume;
		PlayerPrefs.SetFloat("BGM_VOLUME_KEY", volume);
	}

	//SE再生中はBGM音量を下げる（保存しない）
	public void ChangeBGMVolume()
	{
		bgmSource.volume = bgmVolume * BGM_DOWN_RATE;
	}

	//BGMを無音にする（広告表示中、保存しない）
	public void ChangeBGMVolume_0()
	{
		bgmSource.volume = 0f;
	}

	//SE音量の変更（保存する）
	public void ChangeSEVolume(float volume)
	{
		seVolume = volume;
		seSources.ForEach(s => s.volume = volume);
		PlayerPrefs.SetFloat("SE_VOLUME_KEY", volume);
	}

	//BGMのピッチ変更
	public void PitchChangeBGM(float pitch)
	{
		bgmSource.pitch = pitch;
	}
}
