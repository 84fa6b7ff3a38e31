/*
 * Steps the stage book one page forward, stopping at page MaxStageNum/3-1. StageMain redraws from
 * the new page on its next Update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Stage_LeftButton : MonoBehaviour {

    private StageMain stageSelect;

    // Use this for initialization
    void Start ()
    {
        stageSelect = GameObject.Find("StageMain").GetComponent<StageMain>(); 
    }

    public void OnClick()
    {
        if ((stageSelect.MaxStageNum / 3 - 1) > stageSelect.tempStageNum)
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("page");
            stageSelect.tempStageNum++;
        }
    }
}
