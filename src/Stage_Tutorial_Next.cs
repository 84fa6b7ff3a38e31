/*
 * Turns the six-page stage tutorial forward and keeps its controls in step with
 * TetojisCore.StageTutorialNo, which Stage_Tutorial_Back and StageMain also change. Pages sit side
 * by side 1080 units apart, so each step slides the strip left by that amount.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Common;

public class Stage_Tutorial_Next : MonoBehaviour
{
    private Text PageNum;
    private RectTransform tutorial;
    private Vector2 buttonPos;
    private Vector2 BackButtonPos;
    private RectTransform BackButtonRc;
    private float tmpPosX;

    // Use this for initialization
    void Start()
    {
        PageNum = GameObject.Find("TutorialPage").GetComponent<Text>();
        tutorial = GameObject.Find("tutorial").GetComponent<RectTransform>();
        // The strip's starting x, restored whenever the page is 0, for instance after StageMain
        // resets the page on a first visit.
        tmpPosX = tutorial.transform.localPosition.x;
        buttonPos = transform.localPosition;
        BackButtonRc = GameObject.Find("TutorialBackButton").GetComponent<RectTransform>();
        BackButtonPos = BackButtonRc.transform.localPosition;
    }

    public void OnClick()
    {
        if (5 > TetojisCore.StageTutorialNo)
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("page");
            tutorial.transform.localPosition = new Vector2(tutorial.transform.localPosition.x - 1080, tutorial.transform.localPosition.y);
            TetojisCore.StageTutorialNo++;

            // On the last page, page 5, the button hides itself by dropping 1920; Update brings it
            // back once the page is below 5 again.
            if (TetojisCore.StageTutorialNo == 5)
            {
                transform.localPosition = new Vector2(buttonPos.x, buttonPos.y - 1920);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        PageNum.text = (TetojisCore.StageTutorialNo + 1).ToString() + "/６";

        // On page 0 the back button is hidden 1920 below its Start position; on any later page it
        // is returned there.
        if (TetojisCore.StageTutorialNo == 0)
        {
            tutorial.transform.localPosition = new Vector2(tmpPosX, tutorial.transform.localPosition.y);
            BackButtonRc.transform.localPosition = new Vector2(BackButtonPos.x, BackButtonPos.y - 1920);
        }
        else if(0<TetojisCore.StageTutorialNo)
        {
            BackButtonRc.transform.localPosition = BackButtonPos;
        }

        if (5 > TetojisCore.StageTutorialNo)
        {
            transform.localPosition = new Vector2(buttonPos.x, buttonPos.y);
        }
    }
}
