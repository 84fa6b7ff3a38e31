/*
 * Answers no to the quit prompt by shifting BackKeyWindow down 1920 units. This undoes the upward
 * shift that the Escape handlers apply.
 */
using UnityEngine;

public class BackKey_GameEndNo : MonoBehaviour {

	public void OnClick () {
        RectTransform ImageRect = GameObject.Find("BackKeyWindow").GetComponent<RectTransform>();
        ImageRect.localPosition = new Vector3(ImageRect.localPosition.x, ImageRect.localPosition.y - 1920f, ImageRect.localPosition.z);
    }
}
