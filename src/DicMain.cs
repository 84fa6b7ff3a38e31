/*
 * Builds the dictionary note grid from a template Piece object and reveals more kanji after a
 * rewarded video. Start sizes the note for the number of pieces, then clones the template once per
 * entry of KanjiFormation.PartsKanji and then UnionKanji, skipping index 0 of each. It colors
 * every clone by state: hidden, gray for kanji saved in the DicGray preference, or black for kanji
 * in Common.TetojisCore.DicKanji. Update polls AdmobManager every frame; a value of 2 turns up to
 * five hidden pieces teal and saves them to DicGray, and a value of 1 only moves the video prompt
 * away. The clone names, Piece1 onward, are how Update and PushKanjiPiece's index scheme line up
 * with each piece.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 辞書メイン
/// </summary>
/// <remarks>
/// 辞書画面を制御します。
/// </remarks>
public class DicMain : MonoBehaviour
{
    // 漢字NOTEプレハブ
    private GameObject PieceObj = null;
    // 漢字ピース
    private RectTransform Piece = null;
    // 漢字ノートのサイズ
    private RectTransform NoteSize = null;
    // 漢字ピースの文字
    private Text txt;
    // ユーザーが学習した漢字の文字列
    string GrayKanji;
    void Start()
    {
        Piece = GameObject.Find("Piece").GetComponent<RectTransform>();

        Vector3 VecPos1 = new Vector3(Piece.position.x, Piece.position.y, Piece.position.z);
        Vector3 VecPos2 = new Vector3(Piece.position.x, Piece.position.y, Piece.position.z);

        NoteSize = GetComponent<RectTransform>();

        int i = 0;

        // Runs over the same PartsKanji.Count + UnionKanji.Count - 2 pieces that the placement
        // loops lay out, with the same row rule, so VecPos2 ends on the y of the last row. For
        // example, 10 pieces drop a row before the 5th and the 9th, leaving VecPos2.y 432 below
        // the template.
        for (int count = 2; count < KanjiFormation.PartsKanji.Count + KanjiFormation.UnionKanji.Count; count++)
        {
            if (i > 3)
            {
                VecPos2.y -= 216;
                i = 0;
            }
            i++;
        }

        // Adds two 216-unit rows to the depth of the last row. In the 10-piece example the height
        // is 864 minus the template's y.
        float sizeDeltaY = (-1) * VecPos2.y + 432;

        NoteSize.sizeDelta = new Vector2(NoteSize.sizeDelta.x, sizeDeltaY);

        GrayKanji = PlayerPrefs.GetString("DicGray");

        i = 0;

        for (int count = 1; count < KanjiFormation.PartsKanji.Count; count++)
        {
            // 4回ループしたら
            if (i > 3)
            {
                VecPos1.y -= 216;
                i = 0;
            }

            // i is the column, 0 to 3, and carries on into the union loop, so union pieces fill
            // the row the parts left unfinished. Each column sits 216 units right of the template.
            var wkPos = VecPos1;
            wkPos.x = VecPos1.x + i * 216;

            PieceObj = Instantiate(GameObject.Find("Piece"), wkPos, Piece.rotation);

            // These names are the lookup keys; Update finds part pieces again as Piece plus their
            // index.
            PieceObj.name = "Piece" + count;
            PieceObj.transform.SetParent(NoteSize);
            txt = PieceObj.transform.Find("PieceImage").transform.Find("Text").GetComponent<Text>();
            txt.text = KanjiFormation.PartsKanji[count];
            // Starts fully transparent. The gray check may override this, and the black check runs
            // last, so a kanji in both lists ends black. Only the first character of the entry is
            // compared.
            txt.color = new Color(1, 1, 1, 0);
            for (int count2 = 0; count2 < GrayKanji.Length; count2++)
            {
                // 色塗りチェック
                if (KanjiFormation.PartsKanji[count][0] == GrayKanji[count2])
                {
                    txt.color = new Color(0.8f, 0.8f, 0.8f, 1);
                }
            }

            for (int count2 = 0; count2 < Common.TetojisCore.DicKanji.Length; count2++)
            {
                // 色塗りチェック
                if (KanjiFormation.PartsKanji[count][0] == Common.TetojisCore.DicKanji[count2])
                {
                    txt.color = new Color(0, 0, 0, 1);
                }
            }

            i++;
        }
        for (int count = 1; count < KanjiFormation.UnionKanji.Count; count++)
        {
            // 4回ループしたら
            if (i > 3)
            {
                VecPos1.y -= 216;
                i = 0;
            }

            var wkPos = VecPos1;
            wkPos.x = VecPos1.x + i * 216;

            PieceObj = Instantiate(GameObject.Find("Piece"), wkPos, Piece.rotation);

            // Offsetting by PartsKanji.Count keeps union names clear of part names and matches the
            // index PushKanjiPiece uses for union entries in the Kanji_ data arrays.
            PieceObj.name = "Piece" + (KanjiFormation.PartsKanji.Count + count);
            PieceObj.transform.SetParent(NoteSize);
            txt = PieceObj.transform.Find("PieceImage").transform.Find("Text").GetComponent<Text>();
            txt.text = KanjiFormation.UnionKanji[count];
            txt.color = new Color(1, 1, 1, 0);
            for (int count2 = 0; count2 < GrayKanji.Length; count2++)
            {
                // 色塗りチェック
                if (KanjiFormation.UnionKanji[count][0] == GrayKanji[count2])
                {
                    txt.color = new Color(0.8f, 0.8f, 0.8f, 1);
                }
            }

            for (int count2 = 0; count2 < Common.TetojisCore.DicKanji.Length; count2++)
            {
                // 色塗りチェック
                if (KanjiFormation.UnionKanji[count][0] == Common.TetojisCore.DicKanji[count2])
                {
                    txt.color = new Color(0, 0, 0, 1);
                }
            }
            i++;
        }

        // Removed only after both loops, because every Instantiate above finds the template by the
        // name Piece.
        Destroy(GameObject.Find("Piece"));
    }
    void Update()
    {
        // Starts at 1, so the reveal loops stop once it passes 5, after five pieces have been
        // revealed from one reward.
        int CokubanCnt = 1;

        // AdmobのRewardedAdで受け取った報酬を表示したら
        if(SingletonMonoBehaviour<AdmobManager>.Instance.Get_Video_PlayEnd() == 2)
        {
            // triagleを転送させる
            RectTransform triagleRect = GameObject.Find("PlayVideo").GetComponent<RectTransform>();
            // Moves the PlayVideo prompt 1920 units down. The error branch below does the same
            // without revealing anything.
            triagleRect.localPosition = new Vector2(triagleRect.localPosition.x, triagleRect.localPosition.y - 1920);

            // チュートリアル画面・辞書画面BGMを有効化
            SingletonMonoBehaviour<AudioManager>.Instance.ChangeBGMVolume(PlayerPrefs.GetFloat("BGM_VOLUME_KEY"));

            // フラグを初期化
            SingletonMonoBehaviour<AdmobManager>.Instance.SetFalse_Video_PlayEnd();

            for (int count = 1; count < KanjiFormation.PartsKanji.Count; count++)
            {
                txt = GameObject.Find("Piece" + count).transform.Find("PieceImage").transform.Find("Text").GetComponent<Text>();
                // Only a hidden piece, transparent white, has blue above 0.9; gray and teal have
                // 0.8 and black has 0. Such a piece is appended to GrayKanji and shown teal.
                // Otherwise a teal or gray piece is set to gray, which turns teal from an earlier
                // reward into gray, and black stays black.
                if (0.9f < txt.color.b)
                {
                    GrayKanji += txt.text;
                    txt.color = new Color(0.5f, 0.8f, 0.8f, 1);

                    CokubanCnt++;

                }
                else if (0.9f > txt.color.r)
                {
                    if (0.7f < txt.color.b)
                    {
                        txt.color = new Color(0.8f, 0.8f, 0.8f, 1);
                    }
                }
                // Saves and stops after the fifth reveal or at the last index. Pieces past the
                // stop point keep their colors this time.
                if (CokubanCnt > 5 || count >= KanjiFormation.PartsKanji.Count - 1)
                {
                    PlayerPrefs.SetString("DicGray", GrayKanji);
                    break;
                }
            }

            // Union pieces are visited only when fewer than five parts were revealed. The count
            // carries over, so both loops share the limit of five.
            if (CokubanCnt < 6)
            {
                for (int count = 1; count < KanjiFormation.UnionKanji.Count; count++)
                {
                    txt = GameObject.Find("Piece" + (KanjiFormation.PartsKanji.Count + count)).transform.Find("PieceImage").transform.Find("Text").GetComponent<Text>();
                    if (0.9f < txt.color.b)
                    {
                        GrayKanji += txt.text;
                        txt.color = new Color(0.5f, 0.8f, 0.8f, 1);

                        CokubanCnt++;

                    }
                    else if (0.9f > txt.color.r)
                    {
                        if (0.7f < txt.color.b)
                        {
                            txt.color = new Color(0.8f, 0.8f, 0.8f, 1);
                        }
                    }
                    if (CokubanCnt > 5 || count >= KanjiFormation.UnionKanji.Count - 1)
                    {
                        PlayerPrefs.SetString("DicGray", GrayKanji);
                        break;
                    }
                }
            }
        }
        // AdmobのRewardedAd再生エラー起きたら
        else if (SingletonMonoBehaviour<AdmobManager>.Instance.Get_Video_PlayEnd() == 1)
        {
            // triagleを転送させる
            RectTransform triagleRect = GameObject.Find("PlayVideo").GetComponent<RectTransform>();
            triagleRect.localPosition = new Vector2(triagleRect.localPosition.x, triagleRect.localPosition.y - 1920);

            // フラグを初期化
            SingletonMonoBehaviour<AdmobManager>.Instance.SetFalse_Video_PlayEnd();

            // チュートリアル画面・辞書画面BGMを有効化
            SingletonMonoBehaviour<AudioManager>.Instance.ChangeBGMVolume(PlayerPrefs.GetFloat("BGM_VOLUME_KEY"));
        }
    }
}
