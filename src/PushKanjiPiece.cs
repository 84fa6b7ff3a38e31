/*
 * Opens the kanji detail page for a dictionary piece. A click on a piece whose text DicMain
 * colored black fills BigKanji and the four data labels from KanjiFormation, then raises KanjiPage
 * 1920 units, which DicBack later lowers again. Any other piece only plays the NotSelect sound.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ノート内漢字ボタン
/// </summary>
/// <remarks>
/// 辞書解説ボタンのタップ時の処理を制御します。
/// </remarks>
public class PushKanjiPiece : MonoBehaviour
{
    // 漢字NOTE
    RectTransform KanjiPage;

    Text txt;
    Text Kanji;
    Text[] Kanji_Data = new Text[4];

    // Use this for initialization
    void Start()
    {
        txt = transform.Find("PieceImage").transform.Find("Text").GetComponent<Text>();
        KanjiPage = GameObject.Find("KanjiPage").GetComponent<RectTransform>();
        Kanji = GameObject.Find("KanjiPage").transform.Find("BigKanji").GetComponent<Text>();
        Kanji_Data[0] = GameObject.Find("KanjiPage").transform.Find("Busyu").GetComponent<Text>();
        Kanji_Data[1] = GameObject.Find("KanjiPage").transform.Find("Kakusuu").GetComponent<Text>();
        Kanji_Data[2] = GameObject.Find("KanjiPage").transform.Find("on").GetComponent<Text>();
        Kanji_Data[3] = GameObject.Find("KanjiPage").transform.Find("kun").GetComponent<Text>();
    }

    // 漢字ボタンが押された時に呼ばれるイベント
    public void OnClick()
    {
        // 辞書の漢字かどうか
        if (txt.color.r < 0.1)
        {
            // 決定SEを鳴らす
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("select", 0.0f);
            // Reached only when red is below 0.1, and of DicMain's colors only black meets that;
            // gray, teal and hidden pieces fall to the else branch.
            Kanji.text = txt.text;
            // Finds the entry by first character. A part at index count uses data index count, and
            // a union uses PartsKanji.Count plus count, the same offset DicMain puts in the piece
            // names. Later matches overwrite earlier ones. With no match the labels keep the
            // previous kanji's text.
            for (int count = 1; count < KanjiFormation.PartsKanji.Count; count++)
            {
                // 本文の漢字と押した漢字の配列番号が一緒なら
                if (txt.text[0] == KanjiFormation.PartsKanji[count][0])
                {
                    Kanji_Data[0].text = "部首：" + KanjiFormation.Kanji_Busyu[count];
                    Kanji_Data[1].text = "画数：" + KanjiFormation.Kanji_Kakusuu[count] + "画";
                    Kanji_Data[2].text = "音：" + KanjiFormation.Kanji_On[count];
                    Kanji_Data[3].text = "訓：" + KanjiFormation.Kanji_Kun[count];
                }
            }
            for (int count = 1; count < KanjiFormation.UnionKanji.Count; count++)
            {
                // 本文の漢字と押した漢字の配列番号が一緒なら
                if (txt.text[0] == KanjiFormation.UnionKanji[count][0])
                {
                    Kanji_Data[0].text = "部首：" + KanjiFormation.Kanji_Busyu[KanjiFormation.PartsKanji.Count+count];
                    Kanji_Data[1].text = "画数：" + KanjiFormation.Kanji_Kakusuu[KanjiFormation.PartsKanji.Count + count] + "画";
                    Kanji_Data[2].text = "音：" + KanjiFormation.Kanji_On[KanjiFormation.PartsKanji.Count + count];
                    Kanji_Data[3].text = "訓：" + KanjiFormation.Kanji_Kun[KanjiFormation.PartsKanji.Count + count];
                }
            }
            var Kanjipos = KanjiPage.localPosition;

            // 辞書画面を転送
            KanjiPage.localPosition = new Vector3(Kanjipos.x, Kanjipos.y + 1920, Kanjipos.z);
        }
        else
        {
            // 誤SEを鳴らす
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("NotSelect", 0.0f);
        }
    }
}
