/*
 * Each test drives the title and home scenes through the player's own commands and checks what the
 * player would see: window positions, texts and the saved PlayerPrefs keys. In these assertions a
 * y of 0 means a window is open and -1920 means it is shut. Most tests seed PlayerPrefs first and
 * then call Load, so a scene starts from that saved state. The first test instead begins with
 * Player.Start and waits 40 frames for the title.
 */
using System.Linq;
using Common;
using UnityEngine;
using Xunit;

public class TitleHomeTests : SceneTest
{
    const string Title = "01_Title/01_Title", Home = "02_Home/02_Home";

    /// <summary>
    /// Matches on the name alone, so any live object with that name counts, wherever it sits in the
    /// hierarchy.
    /// </summary>
    static bool Exists(string name) => Engine.LiveObjects().Any(g => g.name == name);

    [Fact]
    public void NewPlayersNameIsSavedAndHomeOpensButAnEmptyNameDoesNothing()
    {
        Player.Start();
        Run("frames 40");
        Assert.Equal(Title, Engine.SceneName);

        // With the input left empty, Ok keeps the window open, stays on the title and writes no
        // UserName key.
        Run("click StartButton");
        Assert.Equal(0f, YOf("UserNameWindow"));
        Run("click UserNameWindow/OkButton", "frames 40");
        Assert.Equal(Title, Engine.SceneName);
        Assert.Equal(0f, YOf("UserNameWindow"));
        Assert.False(PlayerPrefs.HasKey("UserName"));

        // A name being saved also writes the new-player defaults checked below: level 1, FirstPlay
        // 1, a Deck1 of five spaces, and a MaxEXP of 11.
        Run("set UserNameWindow/InputField taro", "click UserNameWindow/OkButton");
        Assert.Equal(-1920f, YOf("UserNameWindow"));
        Assert.Equal("taro", PlayerPrefs.GetString("UserName"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstPlay"));
        Assert.Equal("     ", PlayerPrefs.GetString("Deck1"));
        Assert.Equal(11, TetojisCore.MaxEXP);

        Run("frames 40");
        Assert.Equal(Home, Engine.SceneName);
        Assert.Equal("taro", TextAt("UserName"));
    }

    [Fact]
    public void ReturningPlayersStartLoadsTheKanjiAndOpensHome()
    {
        PlayerPrefs.SetString("UserName", "taro");
        PlayerPrefs.SetInt("Level", 2);
        PlayerPrefs.SetInt("News", 1);
        PlayerPrefs.SetString("KanjiDic", "ab");
        // The parts list, union list and DicKanji are emptied first, so the counts of 19 and 20
        // and the "ab" checked afterwards can only come from the start button loading them.
        KanjiFormation.PartsKanji.Clear();
        KanjiFormation.UnionKanji.Clear();
        TetojisCore.DicKanji = null;
        Load(Title);

        Run("click StartButton");
        Assert.Equal(-1920f, YOf("UserNameWindow"));
        Assert.Equal(19, KanjiFormation.PartsKanji.Count);
        Assert.Equal(20, KanjiFormation.UnionKanji.Count);
        Assert.Equal("ab", TetojisCore.DicKanji);
        // At level 2 the start sets MaxEXP to 12; the new player at level 1 above got 11.
        Assert.Equal(12, TetojisCore.MaxEXP);
        // Pressing start takes News from 1 to 4.
        Assert.Equal(4, PlayerPrefs.GetInt("News"));

        Run("frames 35");
        Assert.Equal(Home, Engine.SceneName);
    }

    [Fact]
    public void DeletingTheSaveDataEmptiesItAndNoOrOkOnlyClose()
    {
        PlayerPrefs.SetString("UserName", "taro");
        Load(Title);

        // No only closes the window and leaves the save in place. Yes removes it and opens
        // Window2, whose OK closes both windows without leaving the title.
        Run("click DataDelete");
        Assert.Equal(0f, YOf("DataDelete_YesNo"));
        Run("click DataDelete_YesNo/No");
        Assert.Equal(-1920f, YOf("DataDelete_YesNo"));
        Assert.True(PlayerPrefs.HasKey("UserName"));

        Run("click DataDelete", "click DataDelete_YesNo/Yes");
        Assert.False(PlayerPrefs.HasKey("UserName"));
        Assert.Equal(0f, YOf("Window2"));
        Run("click Window2/OK");
        Assert.Equal(-1920f, YOf("DataDelete_YesNo"));
        Assert.Equal(-1920f, YOf("Window2"));
        Assert.Equal(Title, Engine.SceneName);
    }

    [Fact]
    public void FirstTimeTalkIsTypedAndTheButtonMovesItOnThenGoes()
    {
        PlayerPrefs.SetInt("FirstPlay", 1);
        Load(Home);
        const string first = "入学おめでとう。\n担任のカキトリだ。\n\nこれからよろしくな。";
        const string second = "早速だが、授業を始める。\n\n教科書を開いてくれ。";

        Run("frames 3", "click FirstPlayButton");
        // Three frames after the click only the first five characters are shown, so the text is
        // typed out over frames; 40 more frames finish it.
        Assert.Equal(first.Substring(0, 5), TextAt("FirstPlay/TextBoard/Text"));
        Run("frames 40");
        Assert.Equal(first, TextAt("FirstPlay/TextBoard/Text"));

        // A second press moves on to the next text. A third press removes the button itself, which
        // Exists then no longer finds.
        Run("click FirstPlayButton", "frames 40");
        Assert.Equal(second, TextAt("FirstPlay/TextBoard/Text"));
        Assert.True(Exists("FirstPlayButton"));

        Run("click FirstPlayButton");
        Assert.False(Exists("FirstPlayButton"));
    }

    [Fact]
    public void NewsOpensAndClosesThenTeasesWhenNothingIsNew()
    {
        PlayerPrefs.SetInt("News", 4);
        Load(Home);
        // A saved News of 4 makes the character show the red notice.
        Assert.Equal("<color=red>お知らせがあるぞ！</color>", TextAt("NewMSGKakitori/NewMSG/Text"));

        // Opening the news takes News down to 3 and changes the message. A later click leaves the
        // news window shut and brings teasing lines instead, a different one on the next click.
        Run("click NewMSGKakitori", "frames 12");
        Assert.Equal(0f, YOf("NewsDisp"));
        Assert.Equal(3, PlayerPrefs.GetInt("News"));
        Assert.Equal("お知らせは無いぞ。", TextAt("NewMSGKakitori/NewMSG/Text"));
        Run("click NewsDisp/Back", "frames 8");
        Assert.Equal(-1920f, YOf("NewsDisp"));

        Run("click NewMSGKakitori", "frames 12");
        Assert.Equal(-1920f, YOf("NewsDisp"));
        Assert.Equal("気安くさわるな。", TextAt("NewMSGKakitori/NewMSG/Text"));
        Run("click NewMSGKakitori");
        Assert.Equal("おい。", TextAt("NewMSGKakitori/NewMSG/Text"));
    }

    [Fact]
    public void ProfileShowsHighScoreBestChainAndDictionaryCount()
    {
        PlayerPrefs.SetString("UserName", "taro");
        PlayerPrefs.SetInt("HighScore", 1234);
        PlayerPrefs.SetInt("MaxChain", 5);
        PlayerPrefs.SetString("KanjiDic", "abc");
        Load(Home);

        Run("click UI_BackGround/Profile", "frames 12");
        Assert.Equal(0f, YOf("ProfDisp"));
        Assert.Equal("taro", TextAt("Prof_UserName"));
        Assert.Equal("1234点", TextAt("Prof_HighScore"));
        Assert.Equal("5連鎖", TextAt("Prof_MaxChain"));
        Assert.Equal("3文字", TextAt("Prof_SuccessKanjiNum"));

        Run("click ProfDisp/Back", "frames 8");
        Assert.Equal(-1920f, YOf("ProfDisp"));
    }

    [Fact]
    public void HelpAndOptionOpenAndCloseAndTheSlidersSaveBothVolumes()
    {
        PlayerPrefs.SetFloat("BGM_VOLUME_KEY", 1f);
        PlayerPrefs.SetFloat("SE_VOLUME_KEY", 1f);
        Load(Home);

        foreach (var (button, window) in new[] { ("Help", "HelpDisp"), ("Option", "OptionDisp") })
        {
            Run("click UI_BackGround/" + button, "frames 12");
            Assert.Equal(0f, YOf(window));
            Run("click " + window + "/Back", "frames 8");
            Assert.Equal(-1920f, YOf(window));
        }

        // News opened from inside the help closes back to the help, which stays open at 0.
        Run("click UI_BackGround/Help", "frames 12", "click HelpDisp/NewsDispButton Help_OnClick", "frames 12");
        Assert.Equal(0f, YOf("NewsDisp"));
        Run("click NewsDisp/Back", "frames 8");
        Assert.Equal(-1920f, YOf("NewsDisp"));
        Assert.Equal(0f, YOf("HelpDisp"));

        // Setting either slider writes its volume key straight away, with no Ok or close needed.
        Run("set BGMSlider 0.25", "set SESlider 0.5");
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("BGM_VOLUME_KEY"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("SE_VOLUME_KEY"));
    }

    [Fact]
    public void NameChangeIsSavedAndShownButAnEmptyOneKeepsTheOld()
    {
        PlayerPrefs.SetString("UserName", "taro");
        Load(Home);
        Assert.Equal("taro", TextAt("UserName"));

        Run("click UserNameChangeButton");
        Assert.Equal(0f, YOf("UserNameChange"));
        Run("set UserNameChange/InputField hanako", "click UserNameChange/OkButton");
        Assert.Equal(-1920f, YOf("UserNameChange"));
        Assert.Equal("hanako", PlayerPrefs.GetString("UserName"));
        Assert.Equal("hanako", TextAt("UserName"));
        Assert.Equal("hanako", TextAt("Prof_UserName"));

        Run("click UserNameChangeButton");
        // The change window opens with the current name already in its input field.
        Assert.Equal("hanako", GameObject.Find("UserNameChange/InputField").GetComponent<UnityEngine.UI.InputField>().text);
        // An empty name still closes the window but keeps the old name, both in the save and on
        // screen.
        Run("set UserNameChange/InputField ", "click UserNameChange/OkButton");
        Assert.Equal(-1920f, YOf("UserNameChange"));
        Assert.Equal("hanako", PlayerPrefs.GetString("UserName"));
        Assert.Equal("hanako", TextAt("UserName"));
    }

    [Fact]
    public void BackKeyAtHomeAsksToQuitWhereYesQuitsAndNoCloses()
    {
        Load(Home);

        Run("key Escape");
        Assert.Equal(0f, YOf("BackKeyWindow"));
        Run("click BackKeyWindow/No");
        Assert.Equal(-1920f, YOf("BackKeyWindow"));

        // While the profile is open, Escape closes it instead of opening the quit window.
        Run("click UI_BackGround/Profile", "frames 12", "key Escape", "frames 8");
        Assert.Equal(-1920f, YOf("BackKeyWindow"));
        Assert.Equal(-1920f, YOf("ProfDisp"));
        // The base constructor clears QuitRequested, so only the Yes below can set it.
        Assert.False(Application.QuitRequested);

        Run("key Escape", "click BackKeyWindow/Yes");
        Assert.True(Application.QuitRequested);
    }
}
