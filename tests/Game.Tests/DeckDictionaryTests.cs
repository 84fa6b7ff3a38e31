/*
 * Time mode, the deck editor and the kanji dictionary as a player meets them.
 */
using System.Linq;
using Common;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DeckDictionaryTests : SceneTest
{
    /// <summary>A returning player's save with these kanji, decks and dictionary, loaded as the title does.</summary>
    static void Save(string canUse = "", string deck1 = "     ", string deck2 = "     ", string dic = "", string gray = "", int highScore = 0)
    {
        PlayerPrefs.SetInt("FirstPlay", 2);
        PlayerPrefs.SetString("UserName", "taro");
        PlayerPrefs.SetInt("HighScore", highScore);
        // An empty slot is a space, so the default five spaces make an empty deck, and a deck with
        // any space cannot be played.
        PlayerPrefs.SetString("CanUseKanji", canUse);
        PlayerPrefs.SetString("Deck1", deck1);
        PlayerPrefs.SetString("Deck2", deck2);
        PlayerPrefs.SetString("Deck3", "     ");
        PlayerPrefs.SetString("KanjiDic", dic);
        PlayerPrefs.SetString("DicGray", gray);
        PlayerPrefs.SetInt("Level", 1);
        PlayerPrefs.SetInt("NowEXP", 0);
        PlayerPrefs.SetFloat("BGM_VOLUME_KEY", 1f);
        PlayerPrefs.SetFloat("SE_VOLUME_KEY", 1f);
        PlayerPrefs.SetInt("News", 4);
        TetojisCore.MaxEXP = 11;
        FieldCommon.FieldUpdate.Init();
    }

    /// <summary>
    /// Pieces are looked up by name, so both helpers see only the pieces of the scene currently
    /// loaded.
    /// </summary>
    static Color PieceImage(int n) => GameObject.Find("Piece" + n + "/PieceImage").GetComponent<Image>().color;

    static Color PieceText(int n) => GameObject.Find("Piece" + n + "/PieceImage/Text").GetComponent<Text>().color;

    /// <summary>
    /// In the deck editor grey marks a usable kanji already in the deck shown, and white one that
    /// is free.
    /// </summary>
    static readonly Color Grey = new Color(127 / 255f, 127 / 255f, 127 / 255f), White = new Color(1, 1, 1);

    [Fact]
    public void TimeModePlaysAFullDeckOnlyAndSavesANewHighScore()
    {
        Save(deck1: "木日月口 ", deck2: "木日月口田", highScore: 10);
        Load("04_TimeMode/04_TimeMode");
        AdmobManager.Instance.RequestBanner(); // the home screen's banner, which the game hides
        Assert.Equal("学習したい漢字　壱", TextAt("DeckTitle"));
        // The title shows the saved high score, and Back is parked off screen while the first deck
        // is shown.
        Assert.Equal("10点", TextAt("HighScoreTitle/HighScore"));
        Assert.Equal(-1920f, YOf("BackButton"));

        // Deck 1 has an empty slot, so Play only shows the warning and the scene stays.
        Run("click PlayButton");
        Assert.Equal(0f, YOf("NotPlayMSG"));
        Assert.Equal("04_TimeMode/04_TimeMode", Engine.SceneName);

        Run("click NextButton");
        Assert.Equal(-1920f, YOf("NotPlayMSG"));
        Assert.Equal("学習したい漢字　弐", TextAt("DeckTitle"));
        Assert.Equal("田", TextAt("Kanji5/Text"));
        // A second Next reaches the third, empty deck, whose slots read as single spaces, and
        // hides Next since there is no fourth.
        Run("click NextButton");
        Assert.Equal(" ", TextAt("Kanji1/Text"));
        Assert.Equal(-1920f, YOf("NextButton"));

        // Going back to the full second deck lets Play start a time-mode game with that deck's
        // five kanji.
        Run("click BackButton", "click PlayButton", "frames 20");
        Assert.Equal("07_GameMain/GameMain", Engine.SceneName);
        Assert.Equal("木日月口田", TetojisCore.ThisStageKanji);
        Assert.Equal(0, TetojisCore.PlayMode);

        // A score of 50 beats the saved 10, so declining the video at game over stores it.
        TetojisCore.Score = 50;
        TetojisCore.TimeCnt = 0;
        Run("frames 60");
        Assert.Equal(0f, YOf("GameOver"));
        Run("click GameOver/No");
        Assert.Equal(50, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void DeckSlotsTakeAndDropKanjiAndHomeSavesEveryDeck()
    {
        Save(canUse: "木日月口田力心目", deck1: "木日月口 ", deck2: "木日月口田");
        Load("05_DeckSet/05_DeckSet");
        Run("frames 1");
        // Pieces list CanUseKanji in order from 0, so Piece5 is its sixth kanji.
        Assert.Equal("力", TextAt("Piece5/PieceImage/Text"));
        Assert.Equal(-GameObject.Find("Piece7").transform.position.y, GameObject.Find("Note").GetComponent<RectTransform>().sizeDelta.y);   // the note reaches the last row
        // Worked case: deck 1 holds 木日月口, the first four usable kanji, so Pieces 0 to 3 are grey
        // while 田 and 力 stay white.
        Assert.Equal(new[] { Grey, Grey, Grey, Grey, White, White }, Enumerable.Range(0, 6).Select(PieceImage));

        // Tapping slot 5 opens the picker panel; choosing Piece4 puts 田 in the slot and greys it.
        Run("click Kanji5");
        Assert.Equal(0f, YOf("Panel"));
        Run("click Piece4");
        Assert.Equal("木日月口田", TetojisCore.Deck[0]);
        Assert.Equal("田", TextAt("Kanji5/Text"));
        Assert.Equal(Grey, PieceImage(4));

        // Out empties the selected slot: 日 becomes a space in the deck string and an empty label
        // on screen, and its piece turns white again.
        Run("click Kanji2", "click OutButton");
        Assert.Equal("木 月口田", TetojisCore.Deck[0]);
        Assert.Equal("", TextAt("Kanji2/Text"));
        Assert.Equal(White, PieceImage(1));

        Run("click NextButton", "frames 1");
        Assert.Equal("学習したい漢字　弐", TextAt("DeckTitle"));
        // Deck 2 still holds 日, so on that deck Piece1 is grey again; the colours follow the deck
        // shown.
        Assert.Equal("日", TextAt("Kanji2/Text"));
        Assert.Equal(Grey, PieceImage(1));
        // Going back twice from deck 3 returns to deck 1, where Back hides again.
        Run("click NextButton", "click BackButton", "click BackButton", "frames 1");
        Assert.Equal(0, TetojisCore.DeckNo);
        Assert.Equal(-1920f, YOf("BackButton"));
        Assert.Equal(White, PieceImage(1));

        // Home writes all three decks, including the untouched empty third, before the home scene
        // loads.
        Run("click HomeButton");
        Assert.Equal("木 月口田", PlayerPrefs.GetString("Deck1"));
        Assert.Equal("木日月口田", PlayerPrefs.GetString("Deck2"));
        Assert.Equal("     ", PlayerPrefs.GetString("Deck3"));
        Run("frames 20");
        Assert.Equal("02_Home/02_Home", Engine.SceneName);
    }

    [Fact]
    public void DictionaryShowsLearnedKanjiPagesAndOffersTheVideoWhileSomeAreHidden()
    {
        Save(dic: "木好", gray: "月");
        Load("06_Dictionary/06_Dictionary");
        Run("frames 1");
        // parts are Piece1..18, made kanji Piece20..38
        Assert.Equal("好", TextAt("Piece22/PieceImage/Text"));
        Assert.Equal("競", TextAt("Piece38/PieceImage/Text"));
        // Learned entries show black, the DicGray entry light grey, and unknown ones transparent.
        Assert.Equal(new Color(0, 0, 0, 1), PieceText(1));
        Assert.Equal(new Color(0, 0, 0, 1), PieceText(22));
        Assert.Equal(new Color(0.8f, 0.8f, 0.8f, 1), PieceText(3));
        Assert.Equal(0f, PieceText(5).a);

        // Only a learned kanji opens its page with radical, stroke count and readings; revealed
        // and hidden pieces open nothing.
        Run("click Piece22");
        Assert.Equal(0f, YOf("KanjiPage"));
        Assert.Equal(new[] { "好", "部首：女", "画数：6画", "音：コウ", "訓：この(む)・す(く)" },
            new[] { "BigKanji", "Busyu", "Kakusuu", "on", "kun" }.Select(t => TextAt("KanjiPage/" + t)));
        Run("click KanjiPage/Back");
        Assert.Equal(-1920f, YOf("KanjiPage"));
        Run("click Piece3", "click Piece5");
        Assert.Equal(-1920f, YOf("KanjiPage"));

        // While some kanji are neither learned nor revealed, the video button opens the offer
        // window.
        Run("click VideoButton");
        Assert.Equal(0f, YOf("PlayVideo"));
        Run("click PlayVideo/No OnClick_Dic");
        Assert.Equal(-1920f, YOf("PlayVideo"));

        // with every kanji learned or revealed, the video button is greyed and opens nothing
        PlayerPrefs.SetString("DicGray", string.Concat(KanjiFormation.PartsKanji.Skip(1).Concat(KanjiFormation.UnionKanji.Skip(1))));
        // The scene is loaded again so that it reads the new DicGray.
        Load("06_Dictionary/06_Dictionary");
        Run("frames 1", "click VideoButton");
        Assert.Equal(-1920f, YOf("PlayVideo"));
        Assert.Equal(new Color(0.7f, 0.7f, 0.7f), GameObject.Find("VideoButton/Text").GetComponent<Text>().color);
    }
}
