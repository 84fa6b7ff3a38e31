/*
 * Fills the result screen's mission text on Start. In story mode it shows the stage mission and a
 * progress line chosen by the goal kind. It then unlocks this stage's kanji into CanUseKanji,
 * raises the saved ClearStage value and spawns the stage-clear effect. In other modes it shows a
 * high-score prompt instead. It reads isMissonSuccess, Score and SuccessKanji as
 * GameOver_ResultPreparation left them, and it saves the unlocked-kanji string to PlayerPrefs at
 * the end of every story result.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//--------------------------------------
// ミッション達成度表示用スクリプト
//--------------------------------------

public class Result_MissionDisp : MonoBehaviour
{

    //ミッション達成度表示用テキスト
    Text txt;

    /// <summary>
    /// Looked up by name in Start, so the scene needs an object called SuccessOrFailure that has a
    /// Text component.
    /// </summary>
    Text SuccessOrFailure;

    /// <summary>
    /// Prefab assigned in the Inspector; StageClearDisp overwrites this field with the instance it
    /// spawns.
    /// </summary>
    public GameObject StageClear;

    bool disp;

    // Use this for initialization
    void Start()
    {

        txt = this.GetComponent<Text>();

        //成功or失敗
        SuccessOrFailure = GameObject.Find("SuccessOrFailure").GetComponent<Text>();


        //ストーリーモード時はステージミッション関連を表示
        if (Common.TetojisCore.PlayMode == Common.PLAYMODE.STAGE)
        {
            txt.text = Common.TetojisCore.StageMission;

            switch (Common.TetojisCore.StageGoalKind)
            {

                //特定の漢字を作る（消す）
                case 0:

                    // Kind 0 unlocks kanji, records progress and shows the clear effect without
                    // checking isMissonSuccess; with a non-empty list, only kanji not yet in it
                    // are appended.
                    if (Common.TetojisCore.CanUseKanji.Length > 0)
                    {
                        CanUseKanjiAdd();

                        if (PlayerPrefs.GetInt("ClearStage") < 1)
                        {
                            PlayerPrefs.SetInt("ClearStage", 1);
                        }
                    }

                    else
                    {

                        // With nothing unlocked yet, all of ThisStageKanji is appended directly.
                        Common.TetojisCore.CanUseKanji += Common.TetojisCore.ThisStageKanji;

                        if (PlayerPrefs.GetInt("ClearStage") < 1)
                        {
                            PlayerPrefs.SetInt("ClearStage", 1);
                        }

                    }

                    StageClearDisp();

                    break;

                //指定した点数以上
                case 1:

                    // Shows the score against the target, for example 1200/1000 followed by the
                    // points suffix.
                    SuccessOrFailure.text = Common.TetojisCore.Score.ToString() + "/" + Common.TetojisCore.StageGoal + "点"; 

                    if (Common.TetojisCore.isMissonSuccess)
                    {
                        CanUseKanjiAdd();

                        StageClearDisp();

                        // ClearStage keeps the highest stage ID cleared and is only raised;
                        // clearing stage 3 after stage 5 leaves it at 5.
                        if (Common.TetojisCore.ThisStageID > PlayerPrefs.GetInt("ClearStage"))
                        {
                            PlayerPrefs.SetInt("ClearStage", Common.TetojisCore.ThisStageID);
                        }
                    }

                    break;

                //指定した種類の漢字を回収
                case 2:

                    SuccessOrFailure.text = Common.TetojisCore.SuccessKanji.Count.ToString() + "/" + Common.TetojisCore.StageGoal;


                    if (Common.TetojisCore.isMissonSuccess)
                    {
                        CanUseKanjiAdd();

                        StageClearDisp();

                        if (Common.TetojisCore.ThisStageID > PlayerPrefs.GetInt("ClearStage"))
                        {
                            PlayerPrefs.SetInt("ClearStage", Common.TetojisCore.ThisStageID);
                        }
                    }

                    break;

                //指定した点数以上＆指定した種類の漢字を回収
                case 5:
                case 6:
                case 7:
                case 8:

                    // The kanji target shown is StageGoalKind + 2, so kind 5 shows n/7 and kind 8
                    // shows n/10, matching the counts GameOver_ResultPreparation checks; StageGoal
                    // here is the score target.
                    SuccessOrFailure.text = Common.TetojisCore.SuccessKanji.Count + "/" + (Common.TetojisCore.StageGoalKind + 2) + "\n" + Common.TetojisCore.Score + "/" + Common.TetojisCore.StageGoal + "点";


                    if (Common.TetojisCore.isMissonSuccess)
                    {
                        CanUseKanjiAdd();

                        StageClearDisp();

                        if (Common.TetojisCore.ThisStageID > PlayerPrefs.GetInt("ClearStage"))
                        {
                            PlayerPrefs.SetInt("ClearStage", Common.TetojisCore.ThisStageID);
                        }
                    }

                    break;
            }

            // Saved for every story result, cleared or not; only kind 0 or a success changes the
            // string first.
            PlayerPrefs.SetString("CanUseKanji", Common.TetojisCore.CanUseKanji);
        }

        //ステージ以外の時
        else
        {
            // Outside story mode isMissonSuccess means a new high score was set.
            txt.text = string.Empty;

            SuccessOrFailure.text = "最高得点を更新しよう！";

            if (Common.TetojisCore.isMissonSuccess)
            {
                StageClearDisp();
            }
        }
    }

    //終了のリザルト演出
    void StageClearDisp()
    {
        //表示位置
        Vector2 pos = new Vector2(this.transform.localPosition.x, this.transform.localPosition.y - 900);


        //回転なし
        Quaternion q_rot = Quaternion.identity;

        //プレハブを作成
        StageClear = Instantiate(StageClear, pos, q_rot);

        StageClear.transform.localScale = new Vector2(2.0f, 2.0f);

        // SetParent keeps the world position by default, so localPosition is set again afterwards
        // to place the effect 900 units below this text.
        StageClear.transform.SetParent(this.transform);

        StageClear.transform.localPosition = pos;

    }

    //プレイ可能漢字更新関数
    void CanUseKanjiAdd()
    {
        // Appends each ThisStageKanji character that CanUseKanji lacks: the inner loop breaks on a
        // match and appends only on reaching the last index without one, so AB with stage BC gains
        // only C. An empty CanUseKanji runs the inner loop zero times and adds nothing, which is
        // why kind 0 handles that case itself.
        for (int i = 0; i < Common.TetojisCore.ThisStageKanji.Length; i++)
        {
            for (int j = 0; j < Common.TetojisCore.CanUseKanji.Length; j++)
            {
                if (Common.TetojisCore.CanUseKanji[j] != Common.TetojisCore.ThisStageKanji[i])
                {
                    if (j == Common.TetojisCore.CanUseKanji.Length - 1)
                    {
                        Common.TetojisCore.CanUseKanji += Common.TetojisCore.ThisStageKanji[i];
                    }
                }

                else
                {
                    break;
                }
            }
        }
    }
}
