/*
 * Drives and shows the countdown in TetojisCore.TimeCnt. Start sets it to 60. Each frame it falls
 * by deltaTime only while GamePlayFlg is set and no pause, effect pause or restart is active, and
 * it never goes below 0. It is capped at 60 every frame, even while paused, which also limits time
 * added by KanjiFormation.PlusTimer. The display truncates, so 12.7 shows as 12.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;

public class TimerManager : MonoBehaviour
{
	Text	text;

	void Start()
	{
		TetojisCore.TimeCnt	= 60;
		text	= GetComponent<Text>();
		text.text	= ((int)TetojisCore.TimeCnt).ToString();
	}
	
	void Update()
	{
		if (TetojisCore.GamePlayFlg == true)
		{
			if (Pauser.GetPauseFlg() == false && Pauser.GetEffPauseFlg() == false && Pauser.GetGameRestartFlg() == false)
			{
				TetojisCore.TimeCnt	-= Time.deltaTime;
				
				if (TetojisCore.TimeCnt < 0)
				{
					TetojisCore.TimeCnt	= 0;
				}
			}
		}
		if (TetojisCore.TimeCnt > 60)
		{
			TetojisCore.TimeCnt	= 60;
		}
		text.text	= ((int)TetojisCore.TimeCnt).ToString();
	}
}
