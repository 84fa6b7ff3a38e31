/*
 * The field rules on the shipped kanji data, in the game scene: parts land (FieldUpdate.Update and
 * Kanji_Search, as GameMain does), a found kanji is removed (PieceRemove, as PieceTouch does, then
 * GameMain's frames) and the parts above fall (PieceDown); the guide marks where a part fits.
 * Cells: x 1-8, y 1 is the floor row and grows upward; a piece lands at its bottom-left cell.
 */
using System.Linq;
using Common;
using FieldCommon;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FieldTests : SceneTest
{
    const int Searched = 1 << 16;   // CHECK_INFO.CHK_SEARCHED
    int nextId = 10;                // the game's own falling pieces are Piece1, Piece2...

    /// <summary>The game scene on the shipped data, its start animation over and its field empty.</summary>
    void StartGame(string dic = "")
    {
        PlayerPrefs.SetString("KanjiDic", dic);
        FieldUpdate.Init();
        TetojisCore.ThisStageKanji = "木";
        TetojisCore.PlayMode = 0;
        Load("02_Home/02_Home");    // the home scene shows the banner that the game scene stops
        Engine.LoadScene("07_GameMain/GameMain");
        Engine.Frame();
        Engine.Frame();
        Assert.True(TetojisCore.GamePlayFlg);
    }

    /// <summary>A part piece, made as GameMain makes its pieces, landed and searched as GameMain does.</summary>
    int Land(string part, int size, int x, int y)
    {
        int id = nextId++;
        var piece = (GameObject)Object.Instantiate(GameObject.Find("Piece"), Vector3.zero, Quaternion.identity);
        piece.name = "Piece" + id;
        piece.transform.SetParent(GameObject.Find("Image").transform);
        piece.transform.localPosition = new Vector3(x * 108, y * 108, 0);
        TextOf(id).text = part;
        TetojisCore.KanjiPartsNo = KanjiFormation.PartsKanji.IndexOf(part);
        TetojisCore.KanjiPartsSize = size;
        FieldUpdate.Update(id, x, y);
        FieldUpdate.Kanji_Search(TetojisCore.KanjiPartsNo, x, y);
        return id;
    }

    /// <summary>Lands "part size x y" pieces in order, e.g. "日T31 月T41"; sizes F 2x2, T tall, W wide, Q quarter.</summary>
    (int id, int x, int y)[] LandAll(string pieces, bool checkEach = false)
    {
        var landed = pieces.Split(' ').Select(p =>
        {
            if (checkEach) Assert.Equal("", Found);
            int x = p[2] - '0', y = p[3] - '0';
            return (Land(p[0].ToString(), "FTWQ".IndexOf(p[1]), x, y), x, y);
        });
        return landed.ToArray();
    }

    static Text TextOf(int id) => GameObject.Find("Piece" + id).transform.Find("PieceImage/Text").GetComponent<Text>();

    static string Found => string.Join("", TetojisCore.SuccessKanji);

    static bool Alive(int id) => Engine.LiveObjects().Any(g => g.name == "Piece" + id);

    [Theory]
    [InlineData("日T31 月T41", "明")]            // 1: right part last
    [InlineData("月T41 日T31", "明")]            // 1: left part last
    [InlineData("口Q41 五Q42 言T31", "語")]      // 2: tall left last
    [InlineData("言T31 口Q41 五Q42", "語")]      // 2: top-right last
    [InlineData("木Q31 立Q32 斤T41", "新")]      // 3: tall right last
    [InlineData("木Q31 斤T41 立Q32", "新")]      // 3: top-left last
    [InlineData("力W31 田W32", "男")]            // 4: top last
    [InlineData("田W32 力W31", "男")]            // 4: bottom last
    [InlineData("心W31 目Q42 木Q32", "想")]      // 5: top-left last
    [InlineData("心W31 木Q32 目Q42", "想")]      // 5: top-right last
    [InlineData("口Q31 口Q41 口W32", "品")]      // 6: top last
    [InlineData("口Q41 口W32 口Q31", "品")]      // 6: bottom-left last, slid in under the top
    [InlineData("口Q31 口W32 口Q41", "品")]      // 6: bottom-right last, slid in under the top
    [InlineData("兄Q31 兄Q41 立Q42 立Q32", "競")] // 7: top-left last
    [InlineData("兄Q31 兄Q41 立Q32 立Q42", "競")] // 7: top-right last
    [InlineData("木F31", "木")]                  // a 2x2 part is a kanji at once
    [InlineData("月T31 日T41", "")]              // 明 the wrong way round
    [InlineData("日T31 月W41", "")]              // the right parts in the wrong size
    [InlineData("田W31 力W32", "")]              // 男 upside down
    [InlineData("立Q31 木Q32 斤T41", "")]        // 新 with its left parts swapped
    [InlineData("立Q31 立Q41 兄Q32 兄Q42", "")]  // 競 upside down
    public void KanjiIsFoundWhenItsLastPartLands(string pieces, string kanji)
    {
        StartGame();
        var landed = LandAll(pieces, checkEach: true);

        Assert.Equal(kanji, Found);
        Assert.Equal(kanji, TetojisCore.NewSuccessKanji);
        foreach (var (_, x, y) in landed)
        {
            Assert.Equal(kanji != "", (KanjiFormation.FieldMap_OtherInfo[x, y] & Searched) != 0);
        }
        int union = KanjiFormation.UnionKanji.IndexOf(kanji);
        if (kanji == "" || union < 0) return;
        foreach (var (_, x, y) in landed) Assert.Equal(999 + union, KanjiFormation.FieldMap[x, y]);
        var (shown, _, _) = landed.OrderBy(p => p.y).ThenBy(p => p.x).First();   // the bottom-left part shows the kanji
        Assert.Equal(kanji, TextOf(shown).text);
    }

    [Fact]
    public void EachKanjiCountsOnceAndOnlyKanjiNotInTheDictionaryAreNew()
    {
        StartGame(dic: "明");
        LandAll("木F11 日T31 月T41 木F51 日T71 月T81 日T13 月T23");

        Assert.Equal(new[] { "木", "明" }, TetojisCore.SuccessKanji);
        Assert.Equal("木", TetojisCore.NewSuccessKanji);
    }

    [Fact]
    public void RemovingAKanjiScoresByPartSizeChainsToTouchingKanjiAndDropsThePartsAbove()
    {
        StartGame();
        //  y6  .  .  .  木 木 .  .
        //  y5  .  .  .  木 木 .  .     a found 2x2 木 on top
        //  y4  .  子 .  田 田 .  .
        //  y3  .  子 .  木 木 .  .
        //  y2  女 日 月 木 木 木 目     明, 木 (2x2) and 想 are found and touch;
        //  y1  女 日 月 力 力 心 心     女, 子, 力 and 田 are plain parts
        var p = LandAll("女T11 日T21 月T31 子T23 力W41 木F42 田W44 心W61 木Q62 目Q72 木F45").Select(l => l.id).ToArray();
        Assert.Equal("明木想", Found);

        FieldUpdate.PieceRemove(p[1]);
        for (int i = 0; i < 100 && KanjiFormation.RemoveFlg; i++) Engine.Frame();

        Assert.False(KanjiFormation.RemoveFlg);
        Assert.Equal(6, TetojisCore.Chain);                  // 日 月 木 木 目 心
        Assert.Equal(8 + 8 + 1 + 32 + 32 + 8, TetojisCore.tmpScore);
        Assert.Equal(1 + 1 + 0 + 2 + 2 + 1, TetojisCore.tmpTime);
        Assert.Equal("明木想好男", Found);                   // 子 fell beside 女, 田 onto 力
        Assert.Equal(108f, YOf("Piece" + p[3]));
        Assert.Equal(216f, YOf("Piece" + p[6]));
        Assert.Equal("好", TextOf(p[0]).text);
        Assert.Equal("男", TextOf(p[4]).text);
        Assert.Equal(324f, YOf("Piece" + p[10]));            // the found 木 fell as a block onto 田
        Assert.NotEqual(0, KanjiFormation.FieldMap_OtherInfo[4, 3] & Searched);

        Engine.Frame();
        Assert.Equal(89 * 6, TetojisCore.Score);
        Assert.Equal("+7秒", TextAt("PlusTime"));
        Assert.Equal(new[] { true, false, false, true, true, false, true, false, false, false, true }, p.Select(Alive));
    }

    [Fact]
    public void AFoundKanjiFallsAsABlockOntoAPart()
    {
        StartGame();
        var p = LandAll("口W31 力W33 田W34").Select(l => l.id).ToArray();
        Assert.Equal("男", Found);

        KanjiFormation.DownFlg = true;
        FieldUpdate.PieceDown();

        Assert.False(KanjiFormation.DownFlg);
        Assert.Equal(216f, YOf("Piece" + p[1]));            // 力 shows 男, and 田 above it is hidden
        Assert.Equal(p[2], KanjiFormation.FieldMap_ID[3, 3]);
    }

    [Theory]
    [InlineData("日T31", "月", 0)]               // 1: right part missing
    [InlineData("月T41", "日", 0)]               // 1: left part missing
    [InlineData("言T31 口Q41", "五", 0)]         // 2: top-right missing
    [InlineData("口Q41 五Q42", "言", 0)]         // 2: tall left missing
    [InlineData("木Q31 斤T41", "立", 0)]         // 3: top-left missing
    [InlineData("木Q31 立Q32", "斤", 0)]         // 3: tall right missing
    [InlineData("力W31", "田", 0)]               // 4: top missing
    [InlineData("心W31 木Q32", "目", 1)]         // 5: top-right missing
    [InlineData("心W31 目Q42", "木", 1)]         // 5: top-left missing
    [InlineData("口Q31 口Q41", "口", 0)]         // 6: top missing
    [InlineData("口Q41 十Q51 口W32", "口", 2)]   // 6: bottom-left missing
    [InlineData("口Q31 口W32", "口", 1)]         // 6: bottom-right missing
    [InlineData("兄Q31 兄Q41 立Q42", "立", 2)]   // 7: top-left missing
    [InlineData("兄Q31 兄Q41 立Q32", "立", 2)]   // 7: top-right missing
    [InlineData("十W11 日W12 立Q13 木Q51 斤T61", "立", 3)]   // 3, past a 立 on a found 早
    [InlineData("日T31", "十", -1)]              // 十 makes nothing with 日
    [InlineData("月T31", "月", -1)]              // 月 goes right of 日, not of 月
    public void GuideMarksThePieceBesideWhichTheFallingPartCompletesAKanji(string pieces, string falling, int marked)
    {
        StartGame();
        var landed = LandAll(pieces);

        KanjiGuide.UnionKanjiGuide.Search(KanjiFormation.PartsKanji.IndexOf(falling));

        Assert.Equal(marked < 0 ? 0 : landed[marked].id, KanjiFormation.GuidePiece);
    }
}
