/*
 * Shows the current deck before time mode starts. Start fills in the deck title, its five kanji
 * and the saved high score. Update hides Back or Next at either end of the three decks and passes
 * the Android back key to FadeManager. A click starts the game scene only when the deck is full;
 * otherwise it reveals a message.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;

public class TimeModePlay : MonoBehaviour
{
    private Text DeckTitle;
    private Text HighScore;
    private RectTransform DeckNextBtn;
    private RectTransform DeckBackBtn;

    private Vector2 DeckNextBtnPos;
    private Vector2 DeckBackBtnPos;
    
    private Text[] DeckKanjiTxt  = new Text[5];

    // Use this for initialization
    void Start()
    {
        DeckTitle = GameObject.Find("DeckTitle").GetComponent<Text>();

        DeckKanjiTxt[0] = GameObject.Find("Kanji1").transform.Find("Text").gameObject.GetComponent<Text>();
        DeckKanjiTxt[1] = GameObject.Find("Kanji2").transform.Find("Text").gameObject.GetComponent<Text>();
        DeckKanjiTxt[2] = GameObject.Find("Kanji3").transform.Find("Text").gameObject.GetComponent<Text>();
        DeckKanjiTxt[3] = GameObject.Find("Kanji4").transform.Find("Text").gameObject.GetComponent<Text>();
        DeckKanjiTxt[4] = GameObject.Find("Kanji5").transform.Find("Text").gameObject.GetComponent<Text>();

        HighScore = GameObject.Find("HighScoreTitle").transform.Find("HighScore").GetComponent<Text>();

        // PlayerPrefs.GetInt returns 0 when no HighScore is stored, so a first run shows 0
        // followed by the points suffix.
        HighScore.text = PlayerPrefs.GetInt("HighScore").ToString() + "点";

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

        // Writes one label per deck character; a blank slot holds a space.
        for(int i=0;i<TetojisCore.Deck[TetojisCore.DeckNo].Length;i++)
        {
            DeckKanjiTxt[i].text = TetojisCore.Deck[TetojisCore.DeckNo][i].ToString();
        }

        DeckBackBtn = GameObject.Find("BackButton").GetComponent<RectTransform>();
        DeckNextBtn = GameObject.Find("NextButton").GetComponent<RectTransform>();
        DeckBackBtnPos = DeckBackBtn.transform.localPosition;
        DeckNextBtnPos = DeckNextBtn.transform.localPosition;
    }

    public void OnClick()
    {
        //このデッキの文字数を調べる.
        int count = 0;
        // Counts characters up to the first space, so any gap blocks play. "AB CD" counts 2, and
        // only five leading non-space characters reach 5.
        for (int i = 0; i < 5; i++)
        {
            if (TetojisCore.Deck[TetojisCore.DeckNo][i] == ' ')
            {
                break;
            }
            count++;
        }
        if(count == 5)
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("set", 0.0f);
            // Sets PlayMode to 0 and copies the deck into ThisStageKanji. The copy happens after
            // LoadLevel is requested, within the same click.
            TetojisCore.PlayMode = 0;
            SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("07_GameMain/GameMain", 1);
            TetojisCore.ThisStageKanji = TetojisCore.Deck[TetojisCore.DeckNo];
        }
        else
        {
            var NotPlayMSG = GameObject.Find("NotPlayMSG").GetComponent<RectTransform>();
            // Moves the message up 1920 units, the opposite of the offset ButtonDisp uses to hide
            // the deck buttons.
            NotPlayMSG.localPosition = new Vector3(NotPlayMSG.localPosition.x,NotPlayMSG.localPosition.y + 1920, NotPlayMSG.localPosition.z);
        }
    }

    // Update is called once per frame
    void Update()
    {
        ButtonDisp();

        //Androidの「戻るボタン」が押されたとき
        SingletonMonoBehaviour<FadeManager>.Instance.GetBackKey("02_Home/02_Home", 1f);
    }

    /// <summary>
    /// On deck 0 the Back button moves 1920 units below its start position, and on deck 2 the Next
    /// button does; otherwise each button sits at its saved position.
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

        if(TetojisCore.DeckNo == 2)
        {
            DeckNextBtn.transform.localPosition = new Vector2(DeckNextBtnPos.x,DeckNextBtnPos.y - 1920);
        }
        else
        {
            DeckNextBtn.transform.localPosition = DeckNextBtnPos;
        }
    }
}
