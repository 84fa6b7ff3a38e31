/*
 * Opens two fixed web pages in the device browser, one for each button handler, through
 * Application.OpenURL.
 */
using UnityEngine;

public class ZALDENIX_OhterAppURL : MonoBehaviour {

    public void OnClick()
    {
        Application.OpenURL("https://www.publisher.example/jump_app/list/");
    }

    public void SwitchLinkClick()
    {
        Application.OpenURL("https://www.publisher.example/02products/switch_tetjis/");
    }
}
