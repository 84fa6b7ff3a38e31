/*
 * Drives the deck editing screen. Start clones the Piece template into a grid, one piece per kanji
 * in TetojisCore.CanUseKanji, grays the pieces already in the current deck and fills the five slot
 * labels. The slot, piece, out and Back/Next buttons change isSelectDeck, TetojisCore.Deck and
 * TetojisCore.DeckNo. Update compares these with its last-seen copies, tmpFlg and tmpDeckNo, and
 * recolors the pieces when one of them differs.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;

using UnityEngine.EventSystems;


public class DeckSetMain : MonoBehaviour
{
    private GameObject PieceObj;
    private RectTransform Piece;

    private RectTransform NoteSize;

    private Text txt;

    private Text DeckTitle;

    /// <summary>
    /// One flag per deck slot. The lowest true index is the slot that a piece click fills or the
    /// out button empties.
    /// </summary>
    public bool[] isSelectDeck;

    /// <summary>
    /// The DeckNo the pieces were last colored for, which Update uses to detect a deck switch.
    /// </summary>
    private int tmpDeckNo;

    private RectTransform DeckNextBtn;
    private RectTransform DeckBackBtn;
    private Vector2 DeckNextBtnPos;
    private Vector2 DeckBackBtnPos;

    private EventSystem eventSystem;

    private Text[] DeckKanjiTxt = new Text[5];

    // Use this for initialization
    void Start ()
    {
        eventSystem = GameObject.FindObjectOfType<EventSystem>();

        //使える漢字が5文字以上ある場合GoHomeを消す.
        if(5 <= TetojisCore.CanUseKanji.Length)
        {
            Destroy(GameObject.Find("GoHome"));
        }


        tmpDeckNo = TetojisCore.DeckNo;

        DeckTitle = GameObject.Find("DeckTitle").GetComponent<Text>();

        switch(TetojisCore.DeckNo)
        {
            case 0:
                DeckTitle.text = "学習したい漢字　壱";
                break;
            case 1:
                DeckTitle.text = "学習したい漢字　弐";
                break;
            case 2:
                DeckTitle.text = "学習したい漢字　参";
                break;
        }

        isSelectDeck = new bool[5];
        for(int i=0;i<5;i++)
        {
            tmpFlg[i] = false;
            isSelectDeck[i] = false;
        }

        Piece = GameObject.Find("Piece").GetComponent<RectTransform>();

        Vector3 pos = new Vector3(Piece.position.x, Piece.position.y, Piece.position.z);

        NoteSize = GameObject.Find("Note").GetComponent<RectTransform>();

        Vector3 NotePos = new Vector3(Piece.position.x, Piece.position.y, Piece.position.z);

        // Repeats the placement loop's row breaks to size the Note. The first row holds three
        // pieces and each later row four, and every new row lowers NotePos.y by 216. With Piece at
        // y 0, ten kanji start new rows at i 3 and i 7, so y ends at -432 and the height is 432.
        int count = 1;
        for (int i = 0; i <TetojisCore.CanUseKanji.Length; i++)
        {
            if(3 < count)
            {
                NotePos.y -= 216;
                count = 0;
            }
            count++;
        }
        float SetHeight = -1 * NotePos.y;
        NoteSize.sizeDelta = new Vector2(NoteSize.sizeDelta.x,SetHeight);

        //初回更新
        GameObject.Find("OutButton").transform.position = pos;

        // Column counter c starts at 1, which leaves column 0 of the first row to the OutButton
        // placed at pos. Later rows reset c to 0 and use columns 0 to 3, 216 units apart.
        int c = 1;
        for (int i = 0; i < TetojisCore.CanUseKanji.Length; i++)
        {
            if(3 < c)
            {
                pos.y -= 216;
                c = 0;
            }

            Vector3 CastPos = pos;
            CastPos.x = pos.x + (c * 216);
            
            //生成
            PieceObj = Instantiate(GameObject.Find("Piece"), CastPos, Piece.rotation);

            //名前設定
            PieceObj.name = "Piece" + i.ToString();

            PieceObj.transform.SetParent(NoteSize);

            //Picece上に表示する漢字の設定
            txt = PieceObj.transform.Find("PieceImage/Text").GetComponent<Text>();
            txt.text = TetojisCore.CanUseKanji[i].ToString();

            Text tx = PieceObj.transform.Find("PieceImage/Text").GetComponent<Text>();
            Image im = PieceObj.transform.Find("PieceImage").gameObject.GetComponent<Image>();

            // A piece whose character appears anywhere in the current deck is grayed.
            for (int j = 0; j < 5; j++)
            {
                if (tx.text[0] == TetojisCore.Deck[TetojisCore.DeckNo][j])
                {
                    im.color = new Color(127 / 255f, 127 / 255f, 127 / 255f);
                    break;
                }
            }

            c++;
        }

        Piece = null;
        Destroy(GameObject.Find("Piece"));

        DeckKanjiTxt[0] = GameObject.Find("Kanji1/Text").gameObject.GetComponent<Text>();
        DeckKanjiTxt[1] = GameObject.Find("Kanji2/Text").gameObject.GetComponent<Text>();
        DeckKanjiTxt[2] = GameObject.Find("Kanji3/Text").gameObject.GetComponent<Text>();
        DeckKanjiTxt[3] = GameObject.Find("Kanji4/Text").gameObject.GetComponent<Text>();
        DeckKanjiTxt[4] = GameObject.Find("Kanji5/Text").gameObject.GetComponent<Text>();

        // Writes one label per deck character, five labels in all; a blank slot holds a space.
        for (int i = 0; i < TetojisCore.Deck[TetojisCore.DeckNo].Length; i++)
        {
            DeckKanjiTxt[i].text = TetojisCore.Deck[TetojisCore.DeckNo][i].ToString();
        }

        DeckBackBtn = GameObject.Find("BackButton").GetComponent<RectTransform>();
        DeckNextBtn = GameObject.Find("NextButton").GetComponent<RectTransform>();
        DeckBackBtnPos = DeckBackBtn.transform.localPosition;    
        DeckNextBtnPos = DeckNextBtn.transform.localPosition;
    }

    /// <summary>
    /// Flag values Update last acted on; Start clears them together with isSelectDeck.
    /// </summary>
    bool[] tmpFlg = new bool[5];


    // Update is called once per frame
    void Update()
    {
        //Androidの「戻るボタン」が押されたとき
        if (
            (Application.platform == RuntimePlatform.Android) &&
            (eventSystem.enabled)
            )
        {
            // Stores all three decks under Deck1 to Deck3, the same keys the home button writes,
            // before FadeManager handles the back press.
            if(Input.GetKeyUp(KeyCode.Escape))
            {
                PlayerPrefs.SetString("Deck1", TetojisCore.Deck[0]);
                PlayerPrefs.SetString("Deck2", TetojisCore.Deck[1]);
                PlayerPrefs.SetString("Deck3", TetojisCore.Deck[2]);

                SingletonMonoBehaviour<FadeManager>.Instance.GetBackKey2("02_Home/02_Home", 1f);
            }
        }

        // Takes only the first slot whose flag changed since it was last seen, so further changes
        // are handled on later frames; 999 means no change.
        int FlgIndex = 999;
        for (int i = 0; i < 5; i++)
        {
            if(tmpFlg[i] != isSelectDeck[i])
            {
                tmpFlg[i] = isSelectDeck[i];
                FlgIndex = i;
                break;
            }
        }

        if (FlgIndex != 999)
        {
            for(int i=0;i<TetojisCore.CanUseKanji.Length;i++)
            {
                GameObject pieceImage = GameObject.Find("Piece" + i.ToString()).transform.Find("PieceImage").gameObject;

                Text tx = pieceImage.transform.Find("Text").GetComponent<Text>();
                Image im = pieceImage.GetComponent<Image>();

                // A piece matching the changed slot's kanji is grayed. Any other piece turns white
                // only if it matches none of the five deck characters, so pieces still in other
                // slots stay gray. For deck "ABCD " with slot 1 changed, B grays, E turns white
                // and C keeps its color.
                if (tx.text[0] == TetojisCore.Deck[TetojisCore.DeckNo][FlgIndex])
                {
                    im.color = new Color(127 / 255f, 127 / 255f, 127 / 255f);
                }
                else
                {
                    int c = 0;
                    for (int j = 0; j < 5; j++)
                    {
                        if (tx.text[0] != TetojisCore.Deck[TetojisCore.DeckNo][j])
                        {
                            c++;
                        }
                    }
                    if (c == 5)
                    {
                        im.color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
                    }
                }
            }
        }
        else if(tmpDeckNo != TetojisCore.DeckNo)
        {
            // Runs only on a frame with no flag change, so a deck switch that also clears set
            // flags is recolored a frame later.
            tmpDeckNo = TetojisCore.DeckNo;

            for (int i = 0; i < TetojisCore.CanUseKanji.Length; i++)
            {
                GameObject pieceImage = GameObject.Find("Piece" + i.ToString()).transform.Find("PieceImage").gameObject;

                Text tx = pieceImage.transform.Find("Text").GetComponent<Text>();
                Image im = pieceImage.GetComponent<Image>();

                // Checks each piece against every character of the newly shown deck: a match grays
                // it, and a piece matching none turns white.
                for (int j=0;j<5;j++)
                {
                    if (tx.text[0] == TetojisCore.Deck[TetojisCore.DeckNo][j])
                    {
                        im.color = new Color(127 / 255f, 127 / 255f, 127 / 255f);
                    }
                    else
                    {
                        int c = 0;
                        for (int k = 0; k < 5; k++)
                        {
                            if (tx.text[0] != TetojisCore.Deck[TetojisCore.DeckNo][k])
                            {
                                c++;
                            }
                        }
                        if (c == 5)
                        {
                            im.color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
                        }
                    }
                }
            }
        }

        ButtonDisp();
    }

    /// <summary>
    /// Runs every frame. Back is moved 1920 units below its saved position on deck 0, and Next on
    /// deck 2; otherwise each button returns to its saved position.
    /// </summary>
    private void ButtonDisp()
    {
        //デッキのボタンを表示、非表示
        if (TetojisCore.DeckNo == 0)
        {
            DeckBackBtn.transform.localPosition = new Vector2(DeckBackBtnPos.x, DeckBackBtnPos.y - 1920);
        }
        else
        {
            DeckBackBtn.transform.localPosition = DeckBackBtnPos;
        }

        if (TetojisCore.DeckNo == 2)
        {
            DeckNextBtn.transform.localPosition = new Vector2(DeckNextBtnPos.x, DeckNextBtnPos.y - 1920);
        }
        else
        {
            DeckNextBtn.transform.localPosition = DeckNextBtnPos;
        }
    }
}
