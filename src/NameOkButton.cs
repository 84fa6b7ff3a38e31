/*
 * Creates a new save from the first-run name window. With a non-empty name it writes every default
 * key, saves, and requests the banner ad. It then computes the experience cap for the starting
 * level, lowers the name window, resets FieldCommon.FieldUpdate and fades home. An empty name
 * leaves everything unchanged.
 */
using System.Security;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

public class NameOkButton : MonoBehaviour
{

    public InputField inputField;

    private RectTransform obj;

    public void OnClick()
    {

        obj = GameObject.Find("UserNameWindow").GetComponent<RectTransform>();

        if (inputField.text != string.Empty)
        {
            // FirstPlay 1 makes HomeMain run the intro talk, and News 4 below marks the notice as
            // unread.
            PlayerPrefs.SetInt("FirstPlay", 1);
            PlayerPrefs.SetString("UserName", inputField.text);
            PlayerPrefs.SetInt("HighScore", 0);
            PlayerPrefs.SetString("CanUseKanji", string.Empty);
            PlayerPrefs.SetString("Deck1", "     ");
            PlayerPrefs.SetString("Deck2", "     ");
            PlayerPrefs.SetString("Deck3", "     ");
            PlayerPrefs.SetString("KanjiDic", string.Empty);
            PlayerPrefs.SetString("DicGray", string.Empty);
            PlayerPrefs.SetInt("Level", 1);
            PlayerPrefs.SetInt("NowEXP", 0);
            PlayerPrefs.SetInt("MaxChain", 0);
            PlayerPrefs.SetFloat("BGM_VOLUME_KEY", 1.0f);
            PlayerPrefs.SetFloat("SE_VOLUME_KEY", 1.0f);
            PlayerPrefs.SetInt("ClearStage", 0);
            PlayerPrefs.SetInt("News", 4);
            // Save writes the new keys to disk before the scene change.
            PlayerPrefs.Save();

            SingletonMonoBehaviour<AdmobManager>.Instance.RequestBanner();

            Common.TetojisCore.MaxEXP = 10;

            // The cap starts at 10 and is multiplied by 1.1 and truncated once per level. At Level
            // 1 that is (int)(10*1.1f) = 11, and Level 2 would give 12; StartButton repeats this
            // for returning players.
            for (int i = 0; i < PlayerPrefs.GetInt("Level"); i++)
            {
                Common.TetojisCore.MaxEXP = (int)(Common.TetojisCore.MaxEXP * 1.1f);
            }

            Vector3 pos = obj.transform.localPosition;
            obj.transform.localPosition = new Vector3(pos.x, pos.y - 1920f, pos.z);

            FieldCommon.FieldUpdate.Init();

            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("set", 0f);

            // ホームへ
            SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("02_Home/02_Home", 1.0f);
        }
    }
}
