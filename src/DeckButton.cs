/*
 * Toggles one deck slot's flag in the shared DeckSetMain.isSelectDeck array on click, and each
 * frame tints its own Image cyan while that slot is selected and white otherwise. Other slots are
 * left as they are, so several slots can be selected at once.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;

public class DeckButton : MonoBehaviour
{
    private DeckSetMain DeckMain;
    private RectTransform PanelRc;

    // Use this for initialization
    void Start()
    {
        DeckMain = GameObject.Find("DeckSetMain").GetComponent<DeckSetMain>();
        PanelRc = GameObject.Find("Panel").GetComponent<RectTransform>();
    }

    public void OnClick()
    {
        string num = this.name;
        // Drops the first five characters of the object name and parses the rest as a 1-based slot
        // number; a name such as Kanji3 gives index 2.
        num = num.Substring(5);

        if (!DeckMain.isSelectDeck[int.Parse(num) - 1])
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("select", 0.0f);
            DeckMain.isSelectDeck[int.Parse(num) - 1] = true;

            // A panel sitting below y -300 is moved up 1920 units.
            if (PanelRc.position.y < -300)
            {
                PanelRc.localPosition = new Vector2(PanelRc.localPosition.x, PanelRc.localPosition.y + 1920);
            }
        }
        else
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("cancel", 0.0f);
            DeckMain.isSelectDeck[int.Parse(num) - 1] = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        string num = this.name;
        num = num.Substring(5);

        if (DeckMain.isSelectDeck[int.Parse(num) - 1])
        {
            this.GetComponent<Image>().color = new Color(127 / 255f, 1, 1);
        }
        else
        {
            this.GetComponent<Image>().color = new Color(1, 1, 1);
        }
    }
}
