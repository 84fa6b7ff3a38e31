/*
 * Confirms a name change. A non-empty entry is saved to UserName and copied to the profile and
 * header labels. In both cases the UserNameChange window shifts down 1920 units, undoing
 * UserNameChangeButton, so an empty entry simply closes the window and keeps the old name.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameChangeOKButton : MonoBehaviour {

	public InputField inputField;

	private RectTransform obj;

	private Text txt;
	private Text txt2;

	public void OnClick () {

		obj = GameObject.Find ("UserNameChange").GetComponent<RectTransform>();

		txt = GameObject.Find ("Prof_UserName").GetComponent<Text>();
		txt2 = GameObject.Find ("UserName").GetComponent<Text>();

		if (inputField.text != string.Empty) {
			PlayerPrefs.SetString ("UserName", inputField.text);

			txt.text = PlayerPrefs.GetString ("UserName");
			txt2.text = PlayerPrefs.GetString ("UserName");
			
			Vector3 pos = obj.transform.localPosition;
			obj.transform.localPosition = new Vector3 (pos.x, pos.y - 1920f, pos.z);
		}
		else
		{
			Vector3 pos = obj.transform.localPosition;
			obj.transform.localPosition = new Vector3 (pos.x, pos.y - 1920f, pos.z);
		}
	}
}
