/*
 * Hides the stage-play panel and handles the Android back key on the stage screen. Panels are
 * hidden by moving them 1920 units down and shown by moving them back up, so a panel's visibility
 * is read from its y position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Back : MonoBehaviour
{
    private RectTransform ImageRect;
    private UnityEngine.EventSystems.EventSystem eventSystem;

    private void Start()
    {
        eventSystem = UnityEngine.Object.FindObjectOfType<UnityEngine.EventSystems.EventSystem>();
        ImageRect = GameObject.Find("StagePlay").GetComponent<RectTransform>();
    }

    public void OnClick()
    {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("page");
        // Moves the panel back down by 1920, which undoes the upward shift StageSelect makes when
        // a stage button opens it.
        ImageRect.localPosition = new Vector3(ImageRect.localPosition.x,ImageRect.localPosition.y-1920, ImageRect.localPosition.z);
    }
    private void Update()
    {
        // The enabled check makes the key do nothing while UI input is switched off.
        if (Application.platform == RuntimePlatform.Android&&eventSystem.enabled)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                // A positive world y means the play panel is on screen. The key then closes it,
                // but only when the Profile, Help and Option overlays are all closed; otherwise
                // the press does nothing. With the panel hidden, the key leaves for the home
                // scene.
                if (0 < ImageRect.position.y)
                {
                    Prof prof = GameObject.Find("UI_BackGround").transform.Find("Profile").GetComponent<Prof>();
                    Help help = GameObject.Find("UI_BackGround").transform.Find("Help").GetComponent<Help>();
                    Option option = GameObject.Find("UI_BackGround").transform.Find("Option").GetComponent<Option>();
                    if (prof.DispFlg == 0 && help.DispFlg == 0 && option.DispFlg == 0)
                    {
                        ImageRect.localPosition = new Vector3(ImageRect.localPosition.x, ImageRect.localPosition.y - 1920, ImageRect.localPosition.z);
                    }
                }
                else
                {
                    SingletonMonoBehaviour<FadeManager>.Instance.GetBackKey2("02_Home/02_Home", 1.0f);
                }
            }
        }
    }
}
