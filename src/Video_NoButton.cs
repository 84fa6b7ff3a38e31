/*
 * Declining the video prepares game-over results and loads the result scene. The dictionary button
 * slides the PlayVideo panel down by 1920 units.
 */
using UnityEngine;
using Common;

public class Video_NoButton : MonoBehaviour
{
	public void OnClick()
	{
		Common.TetojisCore.GameOver_ResultPreparation();
		//ゲーム結果画面へ遷移
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("08_Result/08_Result", 1.0f);
	}
	
	public void OnClick_Dic()
	{
		//漢字図鑑へ遷移
		RectTransform myRectTransform = GameObject.Find("PlayVideo").GetComponent<RectTransform>();
		myRectTransform.localPosition = new Vector2(myRectTransform.localPosition.x, myRectTransform.localPosition.y - 1920);
	}
}
