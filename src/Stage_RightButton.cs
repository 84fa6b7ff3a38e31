/*
 * Steps the stage book one page back, stopping at page 0. StageMain reads the new page and redraws
 * it on its next Update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Stage_RightButton : MonoBehaviour
{

    private StageMain stageSelect;

    // Use this for initialization
    void Start()
    {
        stageSelect = GameObject.Find("StageMain").GetComponent<StageMain>();
    }

    public void OnClick()
    {
        if (0 < stageSelect.tempStageNum)
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("page");
            stageSelect.tempStageNum--;
        }
    }
}
