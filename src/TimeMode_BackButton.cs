/*
 * Switches to the previous of three kanji decks held in TetojisCore and redraws the deck title and
 * the five kanji texts. If the NotPlayMSG panel is on screen (positive world y), it is first
 * hidden by dropping it 1920. At deck 0 the index stays put and a different sound plays, but the
 * display is still redrawn.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Common;
using UnityEngine.UI;

public class TimeMode_BackButton : MonoBehaviour
{
    private Text DeckTitle;
    private Text[] DeckKanjiTxt = new Text[5];

    // Use this for initialization
    void Start()
    {
        DeckTitle = GameObject.Find("DeckTitle").GetComponent<Text>();
        DeckKanjiTxt[0] = GameObject.Find("Kanji1").transform.Find("Text").gameObject.GetComponent<Text>();
        DeckKanjiTxt[1] = GameObject.Find("Kanji2").transform.Find("Text").gameObject.GetComponent<Text>();
        DeckKanjiTxt[2] = GameObject.Find("Kanji3").transform.Find("Text").gameObject.GetComponent<Text>();
        DeckKanjiTxt[3] = GameObject.Find("Kanji4").transform.Find("Text").gameObject.GetComponent<Text>();
        DeckKanjiTxt[4] = GameObject.Find("Kanji5").transform.Find("Text").gameObject.GetComponent<Text>();
    }

    public void OnClick()
    {
        RectTransform notPlayMSG = GameObject.Find("NotPlayMSG").GetComponent<RectTransform>();
        if (0 < notPlayMSG.position.y)
        {
            notPlayMSG.localPosition = new Vector3(notPlayMSG.localPosition.x, notPlayMSG.localPosition.y - 1920, notPlayMSG.localPosition.z);
        }

        if (0 < TetojisCore.DeckNo)
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("select");
            TetojisCore.DeckNo--;
        }
        else
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("NotSelect");
        }
        // Titles exist for decks 0 to 2; any other deck number leaves the title as it was.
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
            default:
                break;
        }
        // Each element of the current deck is written into the text at the same position, starting
        // from the first.
        for (int i = 0; i < TetojisCore.Deck[TetojisCore.DeckNo].Length; i++)
        {
            DeckKanjiTxt[i].text = TetojisCore.Deck[TetojisCore.DeckNo][i].ToString();
        }
    }
}
