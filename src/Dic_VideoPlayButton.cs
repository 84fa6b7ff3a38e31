/*
 * Sets GrayFlg when any checked Piece has label text with alpha below 1. Pieces are found by
 * number: Piece1 to Piece(PartsKanji.Count - 1), then PartsKanji.Count plus 1 onward for the
 * UnionKanji entries, so index 0 of each list is skipped. Start and OnClick both recompute the
 * flag. Update shows the button text white while it is set and gray otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dic_VideoPlayButton : MonoBehaviour
{

    private Text PieceText;
    private bool GrayFlg;

    private Text AdText;

    // Use this for initialization
    void Start()
    {
        AdText = transform.Find("Text").GetComponent<Text>();

        GrayFlg = false;
        for (int i = 1; i < KanjiFormation.PartsKanji.Count; i++)
        {
            PieceText = GameObject.Find("Piece" + i.ToString()).transform.Find("PieceImage").transform.Find("Text").GetComponent<Text>();

            if (1 > PieceText.color.a)
            {
                GrayFlg = true;
                break;
            }
        }

        for (int i = 1; i < KanjiFormation.UnionKanji.Count; i++)
        {
            // With 3 parts and 3 unions, this checks Piece4 and Piece5; Piece3, at
            // PartsKanji.Count plus 0, is not checked.
            int pieceNo = KanjiFormation.PartsKanji.Count + i;
            PieceText = GameObject.Find("Piece" + pieceNo.ToString()).transform.Find("PieceImage").transform.Find("Text").GetComponent<Text>();

            if (1 > PieceText.color.a)
            {
                GrayFlg = true;
                break;
            }
        }
    }

    public void OnClick()
    {
        GrayFlg = false;
        for (int i = 1; i < KanjiFormation.PartsKanji.Count; i++)
        {
            PieceText = GameObject.Find("Piece" + i.ToString()).transform.Find("PieceImage").transform.Find("Text").GetComponent<Text>();

            if (1 > PieceText.color.a)
            {
                GrayFlg = true;
                break;
            }
        }

        for (int i = 1; i < KanjiFormation.UnionKanji.Count; i++)
        {
            int pieceNo = KanjiFormation.PartsKanji.Count + i;
            PieceText = GameObject.Find("Piece" + pieceNo.ToString()).transform.Find("PieceImage").transform.Find("Text").GetComponent<Text>();

            if (1 > PieceText.color.a)
            {
                GrayFlg = true;
                break;
            }
        }

        // Only when some checked piece is translucent does a click move PlayVideo up 1920 units
        // and call SetFalse_Video_PlayEnd on the AdmobManager singleton.
        if (GrayFlg)
        {
            RectTransform VideoPlayRect = GameObject.Find("PlayVideo").GetComponent<RectTransform>();
            VideoPlayRect.localPosition = new Vector2(VideoPlayRect.localPosition.x, VideoPlayRect.localPosition.y + 1920);
            SingletonMonoBehaviour<AdmobManager>.Instance.SetFalse_Video_PlayEnd();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!GrayFlg)
        {
            AdText.color = new Color(0.7f, 0.7f, 0.7f);
        }
        else
        {
            AdText.color = new Color(1f, 1f, 1f);
        }
    }
}
