/*
 * Drives a Slider from experience: the maximum is read once from MaxEXP in Start, then NowEXP is
 * clamped into range every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpGage : MonoBehaviour
{
    Slider slider;

    void Start()
    {
        slider = GetComponent<Slider>();

        slider.maxValue = Common.TetojisCore.MaxEXP;
    }

    void Update()
    {
        slider.value = Mathf.Clamp(Common.TetojisCore.NowEXP, slider.minValue, slider.maxValue);

    }
}
