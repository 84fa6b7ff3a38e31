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
        ImageRect.localPosition = new Vector3(ImageRect.localPosition.x,ImageRect.localPosition.y-1920, ImageRect.localPosition.z);
    }
    private void Update()
    {
        if (Application.platform == RuntimePlatform.Android&&eventSystem.enabled)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (0 < ImageRect.position.y)
                {
                    Prof pp_flg = GameObject.Find("UI_BackGround").transform.Find("Profile").GetComponent<Prof>();
                    Help hp_flg = GameObject.Find("UI_BackGround").transform.Find("Help").GetComponent<Help>();
                    Option op_flg = GameObject.Find("UI_BackGround").transform.Find("Option").GetComponent<Option>();
                    if (pp_flg.DispFlg == 0 && hp_flg.DispFlg == 0 && op_flg.DispFlg == 0)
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
