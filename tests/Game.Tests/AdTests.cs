/*
 * Checks that every ad shown by the game, the dictionary or the pause menu silences the BGM while
 * it is on screen and restores it afterwards, and what each ad does to the game. The constructor
 * swaps Console.Out for an AdWatch, so each console line starting with [ad] records the BGM volume
 * at that moment. A test then expects a single 0 in Volumes and 0.6 back on the BGM. Game tests
 * build the save with NewPlayer, start through StartGame and end the time with TimeOut, in that
 * order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit creates a new instance for each test, so the console swap in the constructor and its undo
/// in Dispose bracket exactly one test. Because the class lists IDisposable itself, the interface
/// maps to the new Dispose below rather than to the base one.
/// </summary>
public class AdTests : SceneTest, IDisposable
{
    /// <summary>Notes the BGM volume each time an ad stand-in reports that its ad is on screen.</summary>
    class AdWatch : StringWriter
    {
        public readonly List<float> Volumes = new List<float>();
        public override void WriteLine(string line)
        {
            // Only lines with the [ad] prefix are counted; anything else written through this
            // overload is dropped.
            if (line.StartsWith("[ad]")) Volumes.Add(Bgm.volume);
        }
    }

    readonly TextWriter console = Console.Out;
    readonly AdWatch ads = new AdWatch();

    public AdTests() => Console.SetOut(ads);

    public new void Dispose()
    {
        // The real console is put back first, so nothing written during base teardown or by later
        // tests lands in this watch.
        Console.SetOut(console);
        base.Dispose();
    }

    /// <summary>A named player's first save (as the name window makes it), BGM at 0.6.</summary>
    static void NewPlayer()
    {
        foreach (string key in new[] { "FirstPlay", "Level" }) PlayerPrefs.SetInt(key, 1);
        foreach (string key in new[] { "HighScore", "NowEXP", "MaxChain", "ClearStage" }) PlayerPrefs.SetInt(key, 0);
        foreach (string key in new[] { "Deck1", "Deck2", "Deck3" }) PlayerPrefs.SetString(key, "     ");
        PlayerPrefs.SetString("UserName", "taro");
        // With CanUseKanji and DicGray empty and two kanji in KanjiDic, the dictionary starts with
        // exactly two pieces shown, which the dictionary test checks.
        PlayerPrefs.SetString("CanUseKanji", string.Empty);
        PlayerPrefs.SetString("KanjiDic", "木田");
        PlayerPrefs.SetString("DicGray", string.Empty);
        // A BGM of 0.6 rather than 1 lets the ad checks tell a restored volume from an untouched
        // default.
        PlayerPrefs.SetFloat("BGM_VOLUME_KEY", 0.6f);
        PlayerPrefs.SetFloat("SE_VOLUME_KEY", 1f);
        PlayerPrefs.SetInt("News", 4);
        TetojisCore.MaxEXP = 11;
        FieldCommon.FieldUpdate.Init();
    }

    /// <summary>A time-mode game, started from the home screen (which shows the banner the game hides).</summary>
    void StartGame()
    {
        NewPlayer();
        TetojisCore.PlayMode = 0;
        TetojisCore.ThisStageKanji = "木日口月田";
        // The home scene is loaded first so the banner it shows is there for the game scene to
        // hide.
        Load("02_Home/02_Home");
        NextGame();
    }

    void NextGame()
    {
        // Forty frames let the start sequence finish; the assertion fails here if play has not
        // begun.
        Engine.LoadScene("07_GameMain/GameMain");
        Run("frames 40");
        Assert.True(TetojisCore.GamePlayFlg);
    }

    void TimeOut()
    {
        // Emptying the timer and running two frames is enough for the game to react to the
        // time-out.
        TetojisCore.TimeCnt = 0;
        Run("frames 2");
    }

    [Fact]
    public void GameOverVideoGivesOneMinuteMoreOncePerGame()
    {
        StartGame();
        TimeOut();
        // On the first time-out the offer window sits at y 0, on screen; closed windows are parked
        // at -1920.
        Assert.Equal(0f, YOf("GameOver"));

        // Accepting plays the video: the watch sees the BGM at 0 while it shows, and afterwards
        // the saved 0.6 is back.
        Run("click GameOver/Yes");
        Assert.Equal(new[] { 0f }, ads.Volumes);
        Assert.Equal(0.6f, Bgm.volume);
        Assert.Equal(-1920f, YOf("GameOver"));
        Assert.Equal(0f, YOf("GameRestart"));
        Run("frames 30");
        // The reward sets the timer to a full 60 seconds, and the game scene stays loaded while
        // the restart window waits.
        Assert.Equal(60f, TetojisCore.TimeCnt);
        Assert.Equal("07_GameMain/GameMain", Engine.SceneName);

        Run("click GameRestart/Restart", "frames 30");
        Assert.Equal(-1920f, YOf("GameRestart"));
        // Thirty frames after Restart the timer is counting down again from 60.
        Assert.InRange(TetojisCore.TimeCnt, 58f, 59.5f);

        TimeOut();
        // The second time-out in the same game skips the offer, so after 40 frames the result
        // scene loads.
        Assert.Equal(-1920f, YOf("GameOver"));
        Run("frames 40");
        Assert.Equal("08_Result/08_Result", Engine.SceneName);
    }

    [Fact]
    public void CancelledVideoEndsOnlyItsOwnGame()
    {
        StartGame();
        TimeOut();
        // Calling the close callback directly, with no reward given, ends the game.
        AdmobManager.Instance.OnClosedAd(AdmobManager.Instance.Android_Video);
        Run("frames 40");
        Assert.Equal("08_Result/08_Result", Engine.SceneName);

        NextGame();
        Assert.Equal("07_GameMain/GameMain", Engine.SceneName);
        // The next game starts with the full timer and offers the video again on its time-out, so
        // the cancelled video left nothing behind.
        Assert.InRange(TetojisCore.TimeCnt, 58f, 59.5f);
        TimeOut();
        Assert.Equal(0f, YOf("GameOver"));
        Run("click GameOver/No", "frames 40");
        Assert.Equal("08_Result/08_Result", Engine.SceneName);
    }

    [Fact]
    public void DictionaryVideoRevealsFiveHiddenKanjiOnce()
    {
        NewPlayer();
        Load("06_Dictionary/06_Dictionary");
        // Only names like Piece12 are taken; other objects whose names start with Piece are
        // skipped.
        Text[] pieces = Engine.LiveObjects().Where(g => g.name.StartsWith("Piece") && int.TryParse(g.name.Substring(5), out _))
            .Select(g => g.transform.Find("PieceImage/Text").GetComponent<Text>()).ToArray();
        Assert.Equal(37, pieces.Length);
        // Alpha 1 marks a shown text; these two are the KanjiDic entries from NewPlayer.
        Assert.Equal(2, pieces.Count(t => t.color.a == 1f));

        Run("click VideoButton");
        Assert.Equal(0f, YOf("PlayVideo"));
        Run("click PlayVideo/Yes", "frames 5");
        Assert.Equal(-1920f, YOf("PlayVideo"));
        Assert.Equal(new[] { 0f }, ads.Volumes);
        Assert.Equal(0.6f, Bgm.volume);

        // Revealed kanji get this tint, which sets them apart from the learned ones.
        Text[] shown = pieces.Where(t => t.color == new Color(0.5f, 0.8f, 0.8f, 1)).ToArray();
        Assert.Equal(5, shown.Length);
        // 37 pieces = 2 learned + 5 revealed + 30 still transparent.
        Assert.Equal(30, pieces.Count(t => t.color.a == 0f));
        // DicGray stores the revealed kanji as one string, in the order the pieces are enumerated
        // here.
        Assert.Equal(string.Concat(shown.Select(t => t.text)), PlayerPrefs.GetString("DicGray"));
    }

    [Fact]
    public void QuittingFromPauseShowsAnAdWithTheBgmSilenced()
    {
        StartGame();
        // Ending from the pause menu shows an ad before the game returns home.
        Run("click PauseButton", "click Pause/End");
        Assert.Equal(new[] { 0f }, ads.Volumes);
        Assert.Equal(0.6f, Bgm.volume);
        Run("frames 40");
        Assert.Equal("02_Home/02_Home", Engine.SceneName);
    }
}
