/*
 * Handles the title start button. Without a saved UserName, it raises UserNameWindow by 1920 units
 * for NameOkButton to handle. Otherwise it normalises News, resets FieldCommon.FieldUpdate,
 * recomputes the experience cap from Level and fades home.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartButton : MonoBehaviour {

	private RectTransform obj;

	public void OnClick () {

        if (PlayerPrefs.HasKey("UserName") == false)
        {

            obj = GameObject.Find("UserNameWindow").GetComponent<RectTransform>();

            Vector3 pos = obj.transform.localPosition;
            obj.transform.localPosition = new Vector3(pos.x, pos.y + 1920f, pos.z);
        }
        else
		{
			// A missing News key, or a value below 3, becomes 4 (unread). A value of 3 (read) is
			// kept, and values above 3 are left as they are.
			if (PlayerPrefs.HasKey ("News")) {
				//News読んでる
				if (3 > PlayerPrefs.GetInt ("News") ) 
				{
					PlayerPrefs.SetInt ("News", 4);
				}
			}
			else
			{
				PlayerPrefs.SetInt ("News", 4);
			}

			FieldCommon.FieldUpdate.Init ();

            Common.TetojisCore.MaxEXP = 10;

            // Uses the same cap formula as NameOkButton: 10, grown by 1.1 per level with
            // truncation, so Level 2 gives 12.
            for (int i = 0; i < PlayerPrefs.GetInt("Level"); i++)
            {
                Common.TetojisCore.MaxEXP = (int)(Common.TetojisCore.MaxEXP * 1.1f);
            }

			// ホームへ
			SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("02_Home/02_Home", 1.0f);

        }
	}
}
