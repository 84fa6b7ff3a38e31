/*
 * Drives the stage-select book. It reads one stage per row of the StageData table, groups stages
 * into pages of three, and each frame writes the current page and the selected stage into the UI
 * and into TetojisCore's shared fields. The page index (tempStageNum) and the absolute stage index
 * (tempStageSelectNum) are public so the paging and stage buttons can change them; the new values
 * take effect on the next Update. Progress comes from the ClearStage, Level and FirstPlay
 * PlayerPrefs keys.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;
using Common;

public class StageMain : MonoBehaviour
{
    /// <summary>
    /// These lists are indexed by stage. StageKanji instead holds five entries per stage, so stage
    /// s uses entries s*5 to s*5+4.
    /// </summary>
    private List<string> StageName = new List<string>();
    private List<string> StageNum = new List<string>();
    private List<string> StageGuide = new List<string>();
    private List<string> StageKanji = new List<string>();
    private List<int> StageGoalKindList = new List<int>();
    private List<string> StageGoalList = new List<string>();
    /// <summary>
    /// Compared with the Level pref, so it acts as a stage's minimum level; a value of zero or less
    /// means no level line is shown.
    /// </summary>
    private List<int> NextStageList = new List<int>();
    private Text StageNameTxt;
    private Text StageButton1Txt;
    private Text StageButton2Txt;
    private Text StageButton3Txt;
    private RectTransform StageButton2Rc;
    private RectTransform StageButton3Rc;
    private Text StageNumTxt;
    private Text StageGuideTxt;
    private Text[] StageKanjiTxt = new Text[5];
    /// <summary>
    /// Page p holds stages p*3, p*3+1 and p*3+2.
    /// </summary>
    public int tempStageNum;
    public int tempStageSelectNum;
    /// <summary>
    /// The page whose button layout was last applied. Start sets it to 999 so that the first Update
    /// always lays the buttons out.
    /// </summary>
    private int shownStageNum;
    public int MaxStageNum;
    private RectTransform StageNextBtn;
    private RectTransform StageBackBtn;
    private Vector2 StageNextBtnPos;
    private Vector2 StageBackBtnPos;
    private Text NextStageTxt;
    private Text PageNum;
    private GameObject[] Hanamaru = new GameObject[3];
    private float StageButtonY;
    /// <summary>
    /// Each slot holds the code found for its kanji in KanjiFormation.PartsKanji_UniCode, or 0 when
    /// the slot is empty.
    /// </summary>
    private int[] StageKanjiUnicode = new int[5];
    private Text ThisStageKanjiNumTxt;
    private void Start()
    {
        shownStageNum = 999;

        CSVReader cr = new CSVReader("//");
        cr.Load("StageData");
        MaxStageNum = cr.MaxLine;
        // Columns per row: 0 name, 1 label, 2 guide, 3 to 7 the five kanji, 8 goal kind, 9 goal,
        // 10 level requirement.
        for (int i = 0; i < cr.MaxLine; i++)
        {
            StageName.Add(cr.GetString(i, 0));
            StageNum.Add(cr.GetString(i, 1));
            StageGuide.Add(cr.GetString(i, 2));

            StageKanji.Add(cr.GetString(i, 3));
            StageKanji.Add(cr.GetString(i, 4));
            StageKanji.Add(cr.GetString(i, 5));
            StageKanji.Add(cr.GetString(i, 6));
            StageKanji.Add(cr.GetString(i, 7));

            StageGoalKindList.Add(cr.GetInt(i, 8));
            StageGoalList.Add(cr.GetString(i, 9));
            NextStageList.Add(cr.GetInt(i, 10));

        }
        StageNameTxt = GameObject.Find("StageName").gameObject.GetComponent<Text>();
        StageButton2Rc = GameObject.Find("StageSelectButton2").GetComponent<RectTransform>();
        StageButton3Rc = GameObject.Find("StageSelectButton3").GetComponent<RectTransform>();
        // The y of a shown button, used to restore buttons 2 and 3 after they have been pushed
        // 1920 down.
        StageButtonY = StageButton2Rc.transform.localPosition.y;
        StageButton1Txt = GameObject.Find("StageSelectButton1").transform.Find("Text").gameObject.GetComponent<Text>();
        StageButton2Txt = StageButton2Rc.transform.Find("Text").gameObject.GetComponent<Text>();
        StageButton3Txt = StageButton3Rc.transform.Find("Text").gameObject.GetComponent<Text>();
        StageNumTxt = GameObject.Find("SelectStageName").gameObject.GetComponent<Text>();
        StageGuideTxt = GameObject.Find("StageGuide").gameObject.GetComponent<Text>();
        StageKanjiTxt[0] = GameObject.Find("Kanji1").gameObject.GetComponent<Text>();
        StageKanjiTxt[1] = GameObject.Find("Kanji2").gameObject.GetComponent<Text>();
        StageKanjiTxt[2] = GameObject.Find("Kanji3").gameObject.GetComponent<Text>();
        StageKanjiTxt[3] = GameObject.Find("Kanji4").gameObject.GetComponent<Text>();
        StageKanjiTxt[4] = GameObject.Find("Kanji5").gameObject.GetComponent<Text>();

        // ClearStage counts cleared stages, so dividing it by 3 opens the page that holds the next
        // stage; for example, 4 cleared opens page 1 (stages 3 to 5). When every stage is cleared
        // that page would be past the end, so one is subtracted: with 9 stages and 9 cleared,
        // 9/3-1 = 2.
        tempStageNum = PlayerPrefs.GetInt("ClearStage") / 3;
        if (PlayerPrefs.GetInt("ClearStage") >= MaxStageNum)
        {
            tempStageNum = PlayerPrefs.GetInt("ClearStage") / 3 - 1;
        }
        // The RightButton object steps back a page and LeftButton steps forward, matching
        // Stage_RightButton and Stage_LeftButton.
        StageBackBtn = GameObject.Find("RightButton").GetComponent<RectTransform>();
        StageNextBtn = GameObject.Find("LeftButton").GetComponent<RectTransform>();
        StageBackBtnPos = StageBackBtn.transform.localPosition;
        StageNextBtnPos = StageNextBtn.transform.localPosition;

        NextStageTxt = GameObject.Find("NextStageMSG").transform.Find("Text").gameObject.GetComponent<Text>();
        // The unlock hint is written once, and only while stages remain. Index ClearStage is the
        // next uncleared stage. Once ClearStage is 2 or more and Level is below stage
        // ClearStage-1's requirement, that stage is described instead. For example, 4 cleared,
        // Level 2 and NextStageList[3]=3 give a line with 3 and StageNum[3]. A requirement of 0 or
        // less prints a blank line in place of the level line.
        if (PlayerPrefs.GetInt("ClearStage") < MaxStageNum)
        {
            NextStageTxt.text = "次の開放条件\n";

            if (1 < PlayerPrefs.GetInt("ClearStage"))
            {
                if (PlayerPrefs.GetInt("Level") < NextStageList[(PlayerPrefs.GetInt("ClearStage") - 1)])
                {
                    if (0 < NextStageList[(PlayerPrefs.GetInt("ClearStage") - 1)])
                    {
                        NextStageTxt.text += "・" + NextStageList[(PlayerPrefs.GetInt("ClearStage") - 1)] + "年生以上\n";
                    }
                    else
                    {
                        NextStageTxt.text += "\n";
                    }
                    NextStageTxt.text += "・" + StageNum[(PlayerPrefs.GetInt("ClearStage") - 1)] + "を達成";
                }
                else
                {
                    if (0 < NextStageList[(PlayerPrefs.GetInt("ClearStage"))])
                    {
                        NextStageTxt.text += "・" + NextStageList[(PlayerPrefs.GetInt("ClearStage"))] + "年生以上\n";
                    }
                    else
                    {
                        NextStageTxt.text += "\n";
                    }
                    NextStageTxt.text += "・" + StageNum[(PlayerPrefs.GetInt("ClearStage"))] + "を達成";
                }
            }
            else
            {
                if (0 < NextStageList[(PlayerPrefs.GetInt("ClearStage"))])
                {
                    NextStageTxt.text += "・" + NextStageList[(PlayerPrefs.GetInt("ClearStage"))] + "年生以上\n";
                }
                else
                {
                    NextStageTxt.text += "\n";
                }
                NextStageTxt.text += "・" + StageNum[(PlayerPrefs.GetInt("ClearStage"))] + "を達成";
            }
        }

        Hanamaru[0] = GameObject.Find("StageSelectButton1").transform.Find("Hanamaru").gameObject;
        Hanamaru[1] = GameObject.Find("StageSelectButton2").transform.Find("Hanamaru").gameObject;
        Hanamaru[2] = GameObject.Find("StageSelectButton3").transform.Find("Hanamaru").gameObject;

        PageNum = GameObject.Find("book").transform.Find("Page").gameObject.GetComponent<Text>();

        // On the first visit this opens the Help overlay at tutorial page 0; FirstPlay is then set
        // to 2 so it happens only once.
        if (2 > PlayerPrefs.GetInt("FirstPlay"))
        {
            GameObject.Find("UI_BackGround").transform.Find("Help").GetComponent<Help>().DispFlg = 1;
            TetojisCore.StageTutorialNo = 0;
        }
        PlayerPrefs.SetInt("FirstPlay", 2);
        ThisStageKanjiNumTxt = GameObject.Find("KanjiNum").GetComponent<Text>();

    }
    void Update()
    {
        if (PlayerPrefs.GetInt("ClearStage") >= MaxStageNum)
        {
            // The total counts pages reached. For example, 4 cleared gives 4/3+1 = 2; once every
            // stage is cleared the extra page is dropped, matching Start.
            PageNum.text = (tempStageNum + 1).ToString() + "/" + (PlayerPrefs.GetInt("ClearStage") / 3).ToString();
        }
        else
        {
            PageNum.text = (tempStageNum + 1).ToString() + "/" + (PlayerPrefs.GetInt("ClearStage") / 3 + 1).ToString();
        }

        // The page title comes from the page's first stage, while the detail texts follow the
        // selected stage.
        StageNameTxt.text = StageName[tempStageNum * 3];
        StageButton1Txt.text = StageNum[tempStageNum * 3];
        StageButton2Txt.text = StageNum[tempStageNum * 3 + 1];
        StageButton3Txt.text = StageNum[tempStageNum * 3 + 2];
        StageNumTxt.text = StageNum[tempStageSelectNum];
        StageGuideTxt.text = StageGuide[tempStageSelectNum];
        TetojisCore.StageMission = StageGuide[tempStageSelectNum];

        // Visibility is recomputed only when the page changes, so a change to ClearStage or Level
        // shows only after paging.
        if (shownStageNum != tempStageNum)
        {
            shownStageNum = tempStageNum;

            // A button is shown when its stage index is at most ClearStage and Level meets the
            // requirement of the page's first stage. The -102 test tells whether the button sits
            // at its shown spot or 1920 lower, so it is moved only when its state changes. For
            // example, on page 1 with 4 cleared, button 2 (stage 4) is shown because 4 < 5, while
            // button 3 (stage 5) is hidden. Button 1 is never hidden.
            if (tempStageNum * 3 + 1 < PlayerPrefs.GetInt("ClearStage") + 1 && PlayerPrefs.GetInt("Level") >= NextStageList[(tempStageNum * 3)])
            {
                if (-102 > StageButton2Rc.transform.localPosition.y)
                {
                    StageButton2Rc.transform.localPosition = new Vector2(StageButton2Rc.transform.localPosition.x, StageButtonY);
                }
            }
            else
            {
                if (-102 <= StageButton2Rc.transform.localPosition.y)
                {
                    StageButton2Rc.transform.localPosition = new Vector2(StageButton2Rc.transform.localPosition.x, StageButtonY - 1920);
                }
            }
            if (tempStageNum * 3 + 2 < PlayerPrefs.GetInt("ClearStage") + 1 && PlayerPrefs.GetInt("Level") >= NextStageList[(tempStageNum * 3)])
            {
                if (-102 > StageButton3Rc.transform.localPosition.y)
                {
                    StageButton3Rc.transform.localPosition = new Vector2(StageButton3Rc.transform.localPosition.x, StageButtonY);
                }
            }
            else
            {
                if (-102 <= StageButton3Rc.transform.localPosition.y)
                {
                    StageButton3Rc.transform.localPosition = new Vector2(StageButton3Rc.transform.localPosition.x, StageButtonY - 1920);
                }
            }
        }

        TetojisCore.ThisStageKanji = string.Empty;
        for (int i = 0; i < 5; i++)
        {
            // A "×" marks an empty slot; its text is cleared and its code is set to 0.
            if (StageKanji[tempStageSelectNum * 5 + i].CompareTo("×") != 0)
            {
                StageKanjiTxt[i].text = StageKanji[tempStageSelectNum * 5 + i];
                TetojisCore.ThisStageKanji += StageKanji[tempStageSelectNum * 5 + i];

                // The search starts at index 1, skipping entry 0.
                for (int j = 1; j < KanjiFormation.PartsKanji.Count; j++)
                {
                    if (KanjiFormation.PartsKanji[j] == StageKanji[tempStageSelectNum * 5 + i])
                    {
                        StageKanjiUnicode[i] = KanjiFormation.PartsKanji_UniCode[j];
                    }
                }
            }
            else
            {
                StageKanjiTxt[i].text = string.Empty;
                StageKanjiUnicode[i] = 0;
            }
        }
        // Counts the UnionKanji entries that can be built from this stage's kanji. Each entry i
        // from 1 keeps four part codes at i*4 to i*4+3, and a zero in the third or fourth position
        // means the entry has two or three parts. An entry counts when every part matches one of
        // the five slot codes, and the first missing part ends the check. For example, parts A, B,
        // 0, 0 add 1 when A and B are both in the stage.
        int loop = 4;
        int count = 0;
        for (int i = 1; i < KanjiFormation.UnionKanji.Count; i++)
        {
            if (KanjiFormation.UnionKanji_PartsUniCode[i * 4 + 2] == 0)
            {
                loop = 2;
            }
            else if (KanjiFormation.UnionKanji_PartsUniCode[i * 4 + 3] == 0)
            {
                loop = 3;
            }
            else
            {
                loop = 4;
            }
            bool missing = false;
            for (int j = 0; j < loop && !missing; j++)
            {
                for (int k = 0; k < 5; k++)
                {
                    if (KanjiFormation.UnionKanji_PartsUniCode[i * 4 + j] == StageKanjiUnicode[k])
                    {

                        // A match on the last part means every earlier part matched, because a
                        // miss stops the loop.
                        if (j == loop - 1)
                        {
                            count++;
                        }
                        break;
                    }
                    else if (k == 4)
                    {
                        missing = true;
                    }
                }
            }
        }
        ThisStageKanjiNumTxt.text = count.ToString();

        TetojisCore.StageGoalKind = StageGoalKindList[tempStageSelectNum];
        TetojisCore.StageGoal = StageGoalList[tempStageSelectNum];

        ButtonDisp();

        #region ハナマル表示
        // Each of the page's three marks gets 200 as the last colour value when its stage is
        // cleared (ClearStage above the stage index) and 0 otherwise.
        for (int i = 0; i < 3; i++)
        {
            if (PlayerPrefs.GetInt("ClearStage") > (tempStageNum * 3 + i))
            {
                TetojisCore.ChangeColor(Hanamaru[i], 255f, 255f, 255f, 200f);
            }
            else
            {
                TetojisCore.ChangeColor(Hanamaru[i], 255f, 255f, 255f, 0);
            }
        }
        #endregion ハナマル表示
    }

    //-----ステージ選択ボタンの表示、非表示-----
    private void ButtonDisp()
    {
        // A paging button is hidden by shifting it 1920 below its Start position: the back button
        // on page 0 and the forward button on the last page reached.
        if (tempStageNum == 0)
        {
            StageBackBtn.transform.localPosition = new Vector2(StageBackBtnPos.x, StageBackBtnPos.y - 1920);
        }
        else
        {
            StageBackBtn.transform.localPosition = StageBackBtnPos;
        }
        if (PlayerPrefs.GetInt("ClearStage") >= MaxStageNum)
        {
            // The last page reached is ClearStage/3-1 when every stage is cleared and ClearStage/3
            // otherwise; for example, 4 cleared gives page 1.
            if ((PlayerPrefs.GetInt("ClearStage") / 3 - 1) <= tempStageNum)
            {
                StageNextBtn.transform.localPosition = new Vector2(StageNextBtnPos.x, StageNextBtnPos.y - 1920);
            }
            else
            {
                StageNextBtn.transform.localPosition = StageNextBtnPos;
            }
        }
        else
        {
            if ((PlayerPrefs.GetInt("ClearStage") / 3) <= tempStageNum)
            {
                StageNextBtn.transform.localPosition = new Vector2(StageNextBtnPos.x, StageNextBtnPos.y - 1920);
            }
            else
            {
                StageNextBtn.transform.localPosition = StageNextBtnPos;
            }
        }
    }

}
