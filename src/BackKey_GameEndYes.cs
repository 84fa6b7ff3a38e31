/*
 * Answers yes to the quit prompt by closing the application through Application.Quit.
 */
using UnityEngine;

public class BackKey_GameEndYes : MonoBehaviour {

	public void OnClick () {

        Application.Quit();
    }
}
