/*
 * Places the clicked piece's kanji into the lowest-numbered selected slot of the current deck,
 * unless the deck already holds that kanji. It then updates that slot's label and clears its flag,
 * which makes DeckSetMain recolor the pieces. With no slot selected, a click does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;

public class Deck_SetPiece : MonoBehaviour
{

    private DeckSetMain DeckMain;

    // Use this for initialization
    void Start()
    {
        DeckMain = GameObject.Find("DeckSetMain").GetComponent<DeckSetMain>();
    }

    public void OnClick()
    {
        int index = 999;
        for (int i = 0; i < 5; i++)
        {
            if (DeckMain.isSelectDeck[i])
            {
                index = i;
                break;
            }
        }

        if (index != 999)
        {
            Text pieceText = transform.Find("PieceImage").Find("Text").gameObject.GetComponent<Text>();

            // A match breaks out early, so reaching j == 4 in the else branch means none of the
            // five characters matched. For deck "AB CD" with slot 2 selected, clicking E gives
            // "ABECD", while clicking B does nothing.
            for (int j = 0; j < 5; j++)
            {
                if (TetojisCore.Deck[TetojisCore.DeckNo][j] == pieceText.text[0])
                {
                    break;
                }
                else
                {
                    if (j == 5 - 1)
                    {
                        char[] deckKanji = new char[5];

                        for (int p = 0; p < 5; p++)
                        {
                            deckKanji[p] = TetojisCore.Deck[TetojisCore.DeckNo][p];
                        }
                        deckKanji[index] = pieceText.text[0];

                        TetojisCore.Deck[TetojisCore.DeckNo] = string.Empty;
                        for (int b = 0; b < 5; b++)
                        {
                            TetojisCore.Deck[TetojisCore.DeckNo] += deckKanji[b];
                        }

                        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("landing", 0.0f);

                        Text OpText = GameObject.Find("Kanji" + (index + 1).ToString()).transform.Find("Text").gameObject.GetComponent<Text>();
                        OpText.text = TetojisCore.Deck[TetojisCore.DeckNo][index].ToString();

                        DeckMain.isSelectDeck[index] = false;
                    }
                }
            }
        }
    }
}
