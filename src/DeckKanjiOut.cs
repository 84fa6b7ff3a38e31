/*
 * Empties the lowest-numbered selected deck slot. The slot's character in the current TetojisCore
 * deck string becomes a space, its Kanji label is cleared and its flag is reset.
 * DeckSetMain.Update notices the flag change and recolors the pieces. With no slot selected, only
 * the sound plays.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;

public class DeckKanjiOut : MonoBehaviour {
    private DeckSetMain DeckMain;

    // Use this for initialization
    void Start ()
    {
        DeckMain = GameObject.Find("DeckSetMain").GetComponent<DeckSetMain>();
    }
	
	public void OnClick ()
    {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("move", 0.0f);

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
            for (int j = 0; j < 5; j++)
            {
                // Only the last pass, j == 4, does any work, so the edit runs once per click.
                if(j == 5-1)
                {
                    char[] deckKanji = new char[5];

                    for(int p = 0;p < 5;p++)
                    {
                        deckKanji[p] = TetojisCore.Deck[TetojisCore.DeckNo][p];
                    }
                    deckKanji[index] = ' ';

                    // Strings cannot be changed in place, so the deck is rebuilt from a copy of
                    // its first five characters.
                    TetojisCore.Deck[TetojisCore.DeckNo] = string.Empty;

                    for (int k = 0; k < 5; k++)
                    {
                        TetojisCore.Deck[TetojisCore.DeckNo] += deckKanji[k];
                    }

                    Text OpText = GameObject.Find("Kanji" + (index + 1).ToString()).transform.Find("Text").gameObject.GetComponent<Text>();
                    OpText.text = string.Empty;
                    DeckMain.isSelectDeck[index] = false;
                }
            }
        }
    }
}
