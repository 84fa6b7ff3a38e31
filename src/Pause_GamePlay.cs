/*
 * Resume button: plays the select sound and resumes play through Pauser.
 */
using UnityEngine;

public class Pause_GamePlay : MonoBehaviour
{
    public void OnClick()
    {
        AudioManager.Instance.PlaySE("select");
        Pauser.Resume();
    }
}
