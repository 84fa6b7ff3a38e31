/*
 * Steps the deck screen forward, up to deck 2, the last of three. It rewrites the title and the
 * five slot labels and clears every slot flag in DeckSetMain, which then recolors the pieces for
 * the new deck. It works like the back button, with the bound at the other end.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;

public class Deck_NextButton : MonoBehaviour {

    private Text DeckTitle;
    private DeckSetMain DeckSetMain;

    private Text[] DeckKanjiTxt = new Text[5];

    // Use this for initialization
    void Start()
    {
        DeckTitle = GameObject.Find("DeckTitle").GetComponent<Text>();

        DeckSetMain = GameObject.Find("DeckSetMain").GetComponent<DeckSetMain>();

        DeckKanjiTxt[0] = GameObject.Find("Kanji1").transform.Find("Text").gameObject.GetComponent<Text>();
        DeckKanjiTxt[1] = GameObject.Find("Kanji2").transform.Find("Text").gameObject.GetComponent<Text>();
        DeckKanjiTxt[2] = GameObject.Find("Kanji3").transform.Find("Text").gameObject.GetComponent<Text>();
        DeckKanjiTxt[3] = GameObject.Find("Kanji4").transform.Find("Text").gameObject.GetComponent<Text>();
        DeckKanjiTxt[4] = GameObject.Find("Kanji5").transform.Find("Text").gameObject.GetComponent<Text>();
    }

    public void OnClick()
    {
        // At deck 2, DeckNo stays and the NotSelect sound plays, but the display is refreshed
        // anyway.
        if (2 > TetojisCore.DeckNo)
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("select", 0.0f);
            TetojisCore.DeckNo++;
        }
        else
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("NotSelect", 0.0f);
        }

        switch (TetojisCore.DeckNo)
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

        for (int i = 0; i < TetojisCore.Deck[TetojisCore.DeckNo].Length; i++)
        {
            DeckKanjiTxt[i].text = TetojisCore.Deck[TetojisCore.DeckNo][i].ToString();
        }

        // If some flags were set, DeckSetMain handles the flag change first and recolors for the
        // new deck on a following frame.
        for (int i = 0; i < 5; i++)
        {
            DeckSetMain.isSelectDeck[i] = false;
        }
    }
}
