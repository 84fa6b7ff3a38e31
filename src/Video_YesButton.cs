/*
 * Accepting the video only asks AdmobManager to show an ad.
 */
using UnityEngine;
using Common;

public class Video_YesButton : MonoBehaviour
{
	public void OnClick()
	{
		/** 広告表示 */
		//別管理
		SingletonMonoBehaviour<AdmobManager>.Instance.pushAds();
	}
}
