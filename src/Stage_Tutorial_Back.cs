/*
 * Turns the stage tutorial back one page by sliding the strip 1080 units right and decrementing
 * the shared page number; on page 0 it does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Common;

public class Stage_Tutorial_Back : MonoBehaviour
{
    private RectTransform tutorial;

    // Use this for initialization
    void Start()
    {
        tutorial = GameObject.Find("tutorial").GetComponent<RectTransform>();
    }

    public void OnClick()
    {
        if (0 < TetojisCore.StageTutorialNo)
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("page");
            tutorial.transform.localPosition = new Vector2(tutorial.transform.localPosition.x + 1080, tutorial.transform.localPosition.y);
            TetojisCore.StageTutorialNo--;
        }
    }
}
