/*
 * Opens the rename window. It fills the input with the saved UserName and shifts UserNameChange up
 * 1920 units, which NameChangeOKButton undoes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserNameChangeButton : MonoBehaviour {

	public InputField inputField;

	private RectTransform obj;

	public void OnClick () {

		inputField.text = PlayerPrefs.GetString ("UserName");

		obj = GameObject.Find ("UserNameChange").GetComponent<RectTransform>();

		Vector3 pos = obj.transform.localPosition;
		obj.transform.localPosition = new Vector3 (pos.x, pos.y + 1920f, pos.z);
	}
}
