/*
 * Opens the play panel for a pressed stage button and records which stage it stands for.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Common;

public class StageSelect : MonoBehaviour
{
    private RectTransform ImageRect;
    private StageMain stageSelect;

    // Use this for initialization
    void Start()
    {
        stageSelect = GameObject.Find("StageMain").GetComponent<StageMain>();
        ImageRect = GameObject.Find("StagePlay").GetComponent<RectTransform>();
    }

    public void OnClick()
    {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("page");
        ImageRect.localPosition = new Vector3(ImageRect.localPosition.x, ImageRect.localPosition.y + 1920, ImageRect.localPosition.z);

        // The object's name after its 17-character prefix is the button number, 1 to 3. For
        // example, button 3 on page 1 selects index 1*3+3-1 = 5, and ThisStageID becomes 6, which
        // is one-based.
        string num = name;
        num = num.Substring(17);
        stageSelect.tempStageSelectNum = (stageSelect.tempStageNum * 3) + int.Parse(num) - 1;
        TetojisCore.ThisStageID = stageSelect.tempStageSelectNum + 1;
    }
}
