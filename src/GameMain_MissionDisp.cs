/*
 * Each frame in stage mode, rewrites the attached Text with the goal for StageGoalKind, showing
 * SuccessKanji progress where the goal counts entries.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;
using UnityEngine.SceneManagement;

public class GameMain_MissionDisp : MonoBehaviour
{
    private Text txt;

    void Start()
    {
        txt = gameObject.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
		//ミッション内容を表示
        if (Common.TetojisCore.PlayMode == Common.PLAYMODE.STAGE)
        {
			switch (Common.TetojisCore.StageGoalKind)
			{
				//スコア
				case 1:
					txt.text = "達成条件\n" + Common.TetojisCore.StageGoal + "点以上";
					break;
				//四字熟語の数
				case 2:
					txt.text = "達成条件\n" + Common.TetojisCore.SuccessKanji.Count + "/" + Common.TetojisCore.StageGoal;
					break;
				//種類
				case 3:
					txt.text = "達成条件\n" + Common.TetojisCore.StageGoal + "　５種類";
					break;
				case 5:
				case 6:
				case 7:
				case 8:
					// The required count is StageGoalKind + 2; kind 6 shows "n/8", matching the 7
					// to 10 thresholds GameMain checks.
					txt.text = Common.TetojisCore.SuccessKanji.Count + "/" + (Common.TetojisCore.StageGoalKind + 2) + "種類\n";
					txt.text += Common.TetojisCore.StageGoal + "点以上";
					break;
			}
		}
	}
}
