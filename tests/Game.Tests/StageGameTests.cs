/*
 * Stage mode as a player meets it: stage select, a stage game, and the result.
 */
using System.Linq;
using Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageGameTests : SceneTest
{
    /// <summary>A saved player at that progress, with the kanji data loaded as the title does.</summary>
    static void Player(int clearStage, int level, int firstPlay = 2)
    {
        PlayerPrefs.SetInt("ClearStage", clearStage);
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("FirstPlay", firstPlay);
        PlayerPrefs.SetString("CanUseKanji", "");
        PlayerPrefs.SetString("KanjiDic", "");
        PlayerPrefs.SetFloat("BGM_VOLUME_KEY", 1f);
        PlayerPrefs.SetFloat("SE_VOLUME_KEY", 1f);
        FieldCommon.FieldUpdate.Init();
        TetojisCore.MaxEXP = 11;
    }

    const string Game = "07_GameMain/GameMain";

    static float XOf(string path) => GameObject.Find(path).transform.localPosition.x;

    static string Gauge()
    {
        Slider slider = GameObject.Find("Slider").GetComponent<Slider>();
        return slider.value + "/" + slider.maxValue;
    }

    static float Alpha(string path) => GameObject.Find(path).GetComponent<Image>().color.a;

    /// <summary>From home to the stage select, that page's stage button, Play, and the game's first frame.</summary>
    void PlayStage(int button)
    {
        Load("02_Home/02_Home");
        Run("click StageModePlayButton", "frames 40", "click StageSelectButton" + button, "click StagePlay/Play");
        for (int i = 0; i < 60 && Engine.SceneName != Game; i++) Run("frames 1");
        Run("frames 1");
    }

    /// <summary>Lets the falling part drop, as that part kanji, until it lies in the bottom row at column x.</summary>
    void Land(string part, int x)
    {
        TetojisCore.KanjiPartsNo = KanjiFormation.PartsKanji.IndexOf(part);
        for (int i = 0; i < 600 && KanjiFormation.FieldMap[x, 1] == 0; i++) Run("frames 1");
        Assert.NotEqual(0, KanjiFormation.FieldMap[x, 1]);
    }

    /// <summary>Plays that stage, lets the time run out with that score and those kanji made, and takes No: the result's outcome line.</summary>
    string TimeUp(int button, int score, params string[] made)
    {
        PlayStage(button);
        TetojisCore.Score = score;
        TetojisCore.SuccessKanji.AddRange(made);
        TetojisCore.NewSuccessKanji = "林";
        TetojisCore.TimeCnt = 0;
        Run("frames 20", "click GameOver/No", "frames 40");
        Assert.Equal("08_Result/08_Result", Engine.SceneName);
        return TextAt("SuccessOrFailure");
    }

    /// <summary>A finger put down on the object's place and lifted.</summary>
    void Tap(string path)
    {
        Vector3 at = GameObject.Find(path).transform.position;
        Run($"touch {at.x} {at.y}", "release");
    }

    [Fact]
    public void StageSelectShowsOpenStagesTurnsPagesAndOpensThePlayPanel()
    {
        Player(clearStage: 3, level: 2, firstPlay: 1);
        Load("03_StageMode/03_StageSelect");
        Run("frames 15");

        // first visit: the help comes up, its tutorial pages step on and back, and it closes
        Assert.Equal(0f, YOf("HelpDisp"));
        Assert.Equal("1/６", TextAt("TutorialPage"));
        Run("click TutorialNextButton", "click TutorialNextButton");
        Assert.Equal("3/６", TextAt("TutorialPage"));
        Assert.Equal(-2160f, XOf("tutorial"));
        Run("click TutorialBackButton");
        Assert.Equal("2/６", TextAt("TutorialPage"));
        Run("click HelpDisp/Back", "frames 10");
        Assert.Equal(-1920f, YOf("HelpDisp"));
        Assert.Equal(2, PlayerPrefs.GetInt("FirstPlay"));

        // it opens on the last page: stage 4 is open to a second-year player, 5 and 6 stay hidden
        Assert.Equal("二の巻", TextAt("StageName"));
        Assert.Equal("2/2", TextAt("book/Page"));
        Assert.Equal("その4", TextAt("StageSelectButton1/Text"));
        Assert.Equal(-1920f, YOf("StageSelectButton2"));
        Assert.Equal(-1920f, YOf("StageSelectButton3"));
        Assert.Equal(-1920f, YOf("LeftButton"));

        // the previous page: its name, three open stages, the selected stage's mission and kanji
        Run("click RightButton");
        Assert.Equal("1/2", TextAt("book/Page"));
        Assert.Equal("一の巻", TextAt("StageName"));
        Assert.Equal(-1920f, YOf("RightButton"));
        Assert.Equal("その1その2その3", TextAt("StageSelectButton1/Text") + TextAt("StageSelectButton2/Text") + TextAt("StageSelectButton3/Text"));
        Assert.Equal(YOf("StageSelectButton1"), YOf("StageSelectButton3"));
        Assert.Equal("ピースを組み合わせて漢字を作ろう", TextAt("StageGuide"));
        Assert.Equal("木日口月", TextAt("Kanji1") + TextAt("Kanji2") + TextAt("Kanji3") + TextAt("Kanji4") + TextAt("Kanji5"));

        // a stage button opens the play panel and sets up the stage; Back closes it
        Run("click StageSelectButton3");
        Assert.Equal(0f, YOf("StagePlay"));
        Assert.Equal(3, TetojisCore.ThisStageID);
        Assert.Equal("その3", TextAt("SelectStageName"));
        Assert.Equal("5種類の漢字を作ろう", TextAt("StageGuide"));
        Assert.Equal("女子又力心", TetojisCore.ThisStageKanji);
        Assert.Equal(2, TetojisCore.StageGoalKind);
        Assert.Equal("5", TetojisCore.StageGoal);
        Run("click StagePlay/Back");
        Assert.Equal(-1920f, YOf("StagePlay"));

        Run("click LeftButton");
        Assert.Equal("二の巻", TextAt("StageName"));

        // the help button brings the help back at its first page
        Run("click UI_BackGround/Help", "frames 10");
        Assert.Equal(0f, YOf("HelpDisp"));
        Assert.Equal("1/６", TextAt("TutorialPage"));
    }

    [Fact]
    public void ALowLevelKeepsThePagesLaterStagesShut()
    {
        Player(clearStage: 5, level: 1);
        Load("03_StageMode/03_StageSelect");
        Assert.Equal("その4", TextAt("StageSelectButton1/Text"));
        Assert.Equal(-1920f, YOf("StageSelectButton2"));
        Assert.Equal(-1920f, YOf("StageSelectButton3"));
        Assert.Equal(-1920f, YOf("HelpDisp"));
    }

    [Fact]
    public void AStageGameDropsMovesJoinsAndRemovesKanji()
    {
        Player(clearStage: 1, level: 1);
        PlayStage(2);
        Assert.True(TetojisCore.GamePlayFlg);
        Assert.Equal("達成条件\n300点以上", TextAt("Mission"));
        Assert.Contains(TextAt("Image/Piece1/PieceImage/Text"), "田力心口木");

        // the part after the falling one waits in NextKanji2 and the one after that in NextKanji1
        string next = TextAt("NextKanji2"), after = TextAt("NextKanji1");
        Run("frames 2");
        Assert.Equal(next, TextAt("Image/Piece2/PieceImage/Text"));
        Assert.Equal(after, TextAt("NextKanji2"));
        Assert.Contains(TextAt("NextKanji1"), "田力心口木");

        // it falls a row at a time while the timer counts down
        float y = YOf("Image/Piece1");
        Assert.Equal(11, TetojisCore.ArrayY);
        for (int i = 0; i < 60 && TetojisCore.ArrayY == 11; i++) Run("frames 1");
        Assert.Equal(10, TetojisCore.ArrayY);
        Assert.Equal(y - 108f, YOf("Image/Piece1"));
        Assert.Equal("59", TextAt("Timer"));

        // a finger dragged a column to the left moves it one column; DButton stands it on end
        Run("touch 540 960", "touch 430 960", "release", "click DButton");
        Assert.Equal(3, TetojisCore.ArrayX);
        Assert.Equal(-108f, XOf("Image/Piece1"));
        Assert.Equal(1, TetojisCore.KanjiPartsSize);
        Assert.Equal(0.5f, GameObject.Find("Image/Piece1/PieceImage").transform.localScale.x);

        // two standing halves of 木 side by side are found as 林
        Land("木", 3);
        Run("click DButton");
        Land("木", 4);
        Assert.Equal("林", TextAt("Image/Piece1/PieceImage/Text"));
        Assert.Equal(new[] { "林" }, TetojisCore.SuccessKanji);
        Assert.Equal("林", TetojisCore.NewSuccessKanji);

        // once an up flick on the field has run out, a tap on it takes it away with its neighbour,
        // scores 2 x 8 twice over a chain of 2 and adds 2 s
        Run("touch 540 400", "touch 540 600", "touch 540 800", "release", "frames 10");
        Assert.NotEqual(127f / 255f, Alpha("MissionClear"));
        TetojisCore.Score = 290;
        float time = TetojisCore.TimeCnt;
        Tap("Image/Piece1");
        Run("frames 12");
        Assert.Equal(0, KanjiFormation.FieldMap[3, 1] + KanjiFormation.FieldMap[4, 1]);
        Assert.Equal(322, TetojisCore.Score);
        Assert.Equal("322", TextAt("Score"));
        Assert.Equal("+2秒", TextAt("PlusTime"));
        Assert.InRange(TetojisCore.TimeCnt, time + 1.5f, time + 2f);
        Assert.Equal(127f / 255f, Alpha("MissionClear"));
    }

    [Fact]
    public void PauseStopsTheGameAndEndGoesHome()
    {
        Player(clearStage: 1, level: 1);
        PlayStage(1);
        Run("frames 20", "click PauseButton");
        float time = TetojisCore.TimeCnt, y = YOf("Image/Piece1");
        Assert.Equal(0f, YOf("Pause"));
        Run("frames 60");
        Assert.Equal(time, TetojisCore.TimeCnt);
        Assert.Equal(y, YOf("Image/Piece1"));

        // an effect that ends, or a Pauser that starts, during the pause leaves the game paused
        Pauser.Pause(EffPause: true);
        Pauser.Resume(EffPause: true);
        new GameObject("Effect").AddComponent<Pauser>();
        Run("frames 60");
        Assert.True(Pauser.GetPauseFlg());
        Assert.Equal(time, TetojisCore.TimeCnt);
        Assert.False(GameObject.Find("Image/Piece1").GetComponent<PieceTouch>().enabled);

        Run("click Pause/Play", "frames 60");
        Assert.Equal(-1920f, YOf("Pause"));
        Assert.True(TetojisCore.TimeCnt < time);
        Assert.True(YOf("Image/Piece1") < y);

        Run("click PauseButton", "click Pause/End", "frames 40");
        Assert.Equal("02_Home/02_Home", Engine.SceneName);
        Assert.Equal(3, TetojisCore.PlayMode);
    }

    [Fact]
    public void TimeUpOpensGameOverAndAFullPileEndsTheGameAtOnce()
    {
        Player(clearStage: 1, level: 1);
        PlayStage(2);
        Run("frames 20");
        TetojisCore.TimeCnt = 0.05f;
        Run("frames 3");
        Assert.Equal(0f, YOf("GameOver"));
        Assert.True(Pauser.GetGameOverPauseFlg());
        Run("frames 40");
        Assert.Equal(Game, Engine.SceneName);
        Run("click GameOver/No", "frames 40");
        Assert.Equal("08_Result/08_Result", Engine.SceneName);

        PlayStage(1);
        Run("frames 20");
        KanjiFormation.FieldMap[4, 12] = 1;
        Run("frames 40");
        Assert.Equal("08_Result/08_Result", Engine.SceneName);
    }

    [Fact]
    public void AClearedStagesResultOpensItsKanjiAndOkKeepsTheNewOnes()
    {
        Player(clearStage: 1, level: 1);
        TetojisCore.CanUseKanji = "木日口";
        TetojisCore.PlayMode = 1;
        TetojisCore.ThisStageID = 2;
        TetojisCore.ThisStageKanji = "田力心口木";
        TetojisCore.StageMission = "300点以上を取ろう";
        TetojisCore.StageGoalKind = 1;
        TetojisCore.StageGoal = "300";
        TetojisCore.Score = 322;
        TetojisCore.isMissonSuccess = true;
        TetojisCore.NewSuccessKanji = "林森";
        TetojisCore.NowEXP = 9;
        Load("08_Result/08_Result");

        Assert.Equal("322点", TextAt("Score"));
        Assert.Equal("300点以上を取ろう", TextAt("Mission"));
        Assert.Equal("322/300点", TextAt("SuccessOrFailure"));
        Assert.Equal("木日口田力心", PlayerPrefs.GetString("CanUseKanji"));
        Assert.Equal(2, PlayerPrefs.GetInt("ClearStage"));

        // Ok shows the new kanji, saves them into the dictionary, and 2 x 3 experience lifts the level
        Run("click OkButton", "frames 30");
        Assert.Equal(0f, YOf("NewKanji"));
        Assert.Equal("林森", TextAt("NewKanji/Piece0/PieceImage/Text") + TextAt("NewKanji/Piece1/PieceImage/Text"));
        Assert.Equal(960f, GameObject.Find("NewKanji/Piece0").transform.position.y);
        Assert.Equal(new[] { "Canvas/NewKanji @(540.0, 960.0, 0.0) window" }, Shown().Where(line => line.EndsWith(" window")));
        Assert.Equal("林森", PlayerPrefs.GetString("KanjiDic"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Equal(4, PlayerPrefs.GetInt("NowEXP"));
        Assert.Equal("4/12", Gauge());

        // without a level-up the gauge stops at the experience too
        TetojisCore.NewSuccessKanji = "明";
        Engine.LoadScene("08_Result/08_Result");
        Run("frames 1", "click OkButton", "frames 30");
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Equal("7/12", Gauge());

        Run("click ReturnHome", "frames 40");
        Assert.Equal("03_StageMode/03_StageSelect", Engine.SceneName);
    }

    [Fact]
    public void EachGoalKindIsJudgedWhenTheGameEnds()
    {
        // kind 0, the first stage: cleared by playing it, and all its kanji open
        Player(clearStage: 0, level: 1);
        TimeUp(1, 0);
        Assert.Equal(1, PlayerPrefs.GetInt("ClearStage"));
        Assert.Equal("木日口月", PlayerPrefs.GetString("CanUseKanji"));

        // kind 1, 300 points: 299 fails, the new kanji is not kept, and Ok goes back to the stage select
        Assert.Equal("299/300点", TimeUp(2, 299));
        Assert.Equal(1, PlayerPrefs.GetInt("ClearStage"));
        Run("click OkButton", "frames 40");
        Assert.Equal("03_StageMode/03_StageSelect", Engine.SceneName);
        Assert.Equal("", PlayerPrefs.GetString("KanjiDic"));

        // kind 2, five kinds of kanji
        PlayerPrefs.SetInt("ClearStage", 2);
        Assert.Equal("5/5", TimeUp(3, 0, "林", "森", "好", "加", "明"));
        Assert.Equal(3, PlayerPrefs.GetInt("ClearStage"));
        Assert.Equal("木日口月女子又力心", PlayerPrefs.GetString("CanUseKanji"));

        // kind 5, seven kinds and 400 points: both are needed
        PlayerPrefs.SetInt("ClearStage", 5);
        PlayerPrefs.SetInt("Level", 2);
        string[] seven = { "林", "森", "想", "競", "木", "目", "心" };
        Assert.Equal("7/7\n399/400点", TimeUp(3, 399, seven));
        Assert.Equal(5, PlayerPrefs.GetInt("ClearStage"));
        TimeUp(3, 400, seven);
        Assert.Equal(6, PlayerPrefs.GetInt("ClearStage"));
    }
}
