/*
 * Shows the saved player name and level in the scene Text objects named UserName and Level. Both
 * are read once at Start, and missing PlayerPrefs keys show the API defaults.
 */
using UnityEngine;
using UnityEngine.UI;


public class UserInfo : SingletonMonoBehaviour<UserInfo>
{
    private Text UserName;
    private Text Level;


    // Use this for initialization
    void Start()
    {
        UserName = GameObject.Find("UserName").GetComponent<Text>();
        UserName.text = PlayerPrefs.GetString("UserName");

        Level = GameObject.Find("Level").GetComponent<Text>();
        Level.text = PlayerPrefs.GetInt("Level").ToString();
    }
}
