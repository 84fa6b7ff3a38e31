/*
 * Saves the three decks to PlayerPrefs under Deck1 to Deck3, plays a sound and fades to the home
 * scene over one second.
 */
using UnityEngine;
using Common;

public class Deck_HomeButton : MonoBehaviour
{
    public void OnClick()
    {
        PlayerPrefs.SetString("Deck1", TetojisCore.Deck[0]);
        PlayerPrefs.SetString("Deck2", TetojisCore.Deck[1]);
        PlayerPrefs.SetString("Deck3", TetojisCore.Deck[2]);
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("set", 0.0f);
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("02_Home/02_Home", 1);
    }
}
