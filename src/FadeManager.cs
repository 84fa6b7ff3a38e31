/*
 * Runs scene changes behind a fade. LoadLevel starts a coroutine that disables input and raises an
 * overlay's alpha over half the interval. It then loads the scene, lowers the alpha over the other
 * half and re-enables input. FadeDisp builds a screen-sized overlay and loading label, while
 * Update applies the alpha and animates the label's dots during a fade. One instance persists
 * across scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;



//-- 画面遷移、フェードイン、フェードアウトを制御するクラス --//
public class FadeManager : SingletonMonoBehaviour<FadeManager>
{

    /*--フェード周り--*/
    //--変数定義--//
    float fadeAlpha;                 // フェードアウトのα値(0〜1.0)
    bool isFading = false;           // フェード処理フラグ
    public Text tmpLoading;
    Text Loading;
    public Image tmpFadeImage;
    Image FadeImage;
    /// <summary>
    /// Captured in Awake; disabling it blocks UI input during a fade, and GetBackKey reads its
    /// enabled state to ignore the key mid-transition.
    /// </summary>
    EventSystem eventSystem;  //ボタンの無敵化・EventSystemコンポーネント保持用
    int loadingDisp;
     //--シーン切替--//
    public void Awake()
    {
        this.eventSystem = FindObjectOfType<EventSystem>();
        if (this != Instance)
        {
            Destroy(this);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
    }

    public void Update()
    {
        if (isFading == false)
        {
            return;
        }

        if (Loading != null)
        {
            Loading.text = "ロード中";
            // Cycles 1, 2, 3, 0 once per frame, giving one, two, three and then no dots after the
            // loading text.
            switch (loadingDisp)
            {
                case 1:
                    Loading.text += ".";
                    loadingDisp = 2;
                    break;
                case 2:
                    Loading.text += "..";
                    loadingDisp = 3;
                    break;
                case 3:
                    Loading.text += "...";
                    loadingDisp = 0;
                    break;
                default:
                    loadingDisp = 1;
                    break;
            }
        }

        if (null != this.FadeImage)
        {
            this.FadeImage.color = new Color(1f, 1f, 1f, this.fadeAlpha);
        }
    }

    public void LoadLevel(string scene, float interval)
    {
        // Half the interval goes to fading out and half to fading in, so 1.0 gives 0.5 seconds
        // each.
        StartCoroutine(TransScene(scene, interval / 2));
    }

    private IEnumerator TransScene(string scene, float interval)
    {
        //だんだん暗く
        fadeAlpha = 0; //α初期化
        loadingDisp = 1;
        this.eventSystem.enabled = false;
        isFading = true;//暗転開始
        float time = 0;

        while (time <= interval)
        {
            // Rebuilds the overlay whenever Loading reads as null, which under Unity's null check
            // includes an object destroyed along with a previous scene.
            if (Loading == null)
            {
                FadeDisp();
            }
            this.fadeAlpha = Mathf.Lerp(0f, 1f, time / interval);
            time += Time.deltaTime;
            yield return 0;
        }
        //シーン切り替え
        Destroy(FadeImage);
        Destroy(Loading);
        FadeImage = null;
        Loading = null;
        // The old overlay is destroyed first so the new scene gets its own; LoadScene completes on
        // a later frame, which is why the fade-in loop keeps checking Loading.
        SceneManager.LoadScene(scene);


        //フェードイン
        fadeAlpha = 1f;
        FadeDisp();
        time = 0f;
        while (time <= interval)
        {
            if (Loading == null)
            {
                FadeDisp();
            }
            this.fadeAlpha = Mathf.Lerp(1f, 0f, time / interval);
            time += Time.deltaTime;
            yield return 0;
        }

        //ローディング画面を消す
        Destroy(FadeImage);
        Destroy(Loading);
        FadeImage = null;
        Loading = null;
        this.eventSystem.enabled = true;
        isFading = false;//暗転終了
    }

    private void FadeDisp()
    {
        //決め打ち
        float originalWidth = 1080.0f; //横
        float originalHeight = 1920.0f;//高さ



        //現在の端末の大きさ
        float scaleRateX = Screen.height; //縦
        float scaleRateY = Screen.width; //横

        //スケール算出
        float ScaleRate = scaleRateX % scaleRateY;
      
        // Euclid's algorithm: scaleRateX starts as the height and scaleRateY as the width, and
        // when the remainder reaches 0, scaleRateY holds their greatest common divisor.
        while (ScaleRate != 0)
        {
            scaleRateX = scaleRateY;
            scaleRateY = ScaleRate;
            ScaleRate = scaleRateX % scaleRateY;
        }

        // Reduces to aspect terms: 1280 by 720 has divisor 80, giving 16 for height and 9 for
        // width.
        scaleRateX = Screen.height / scaleRateY;
        scaleRateY = Screen.width / scaleRateY;

        Vector2 resize;

        // Screens taller than 2:1 are fitted by width against 1080, others by height against 1920.
        // For 720 by 1280: ScaleRate = 1920 / 16 = 120, w2 = 9 * 120 = 1080, so resize is (720 /
        // 1080, 1280 / 1920), about 0.67 on both axes.
        if (scaleRateY * 2 < scaleRateX)
        {
            //縦
            ScaleRate = originalWidth / scaleRateY;
            float h2 = scaleRateX * ScaleRate;

            resize = new Vector2(Screen.width / originalWidth, Screen.height / h2);
        }
        else
        {
            //横
            ScaleRate = originalHeight / scaleRateX;
            float w2 = scaleRateY * ScaleRate;

            resize = new Vector2(Screen.width / w2, Screen.height / originalHeight);
        }

    
        
       // Parented under the scene object named Image and moved to the last sibling so it draws
       // above that object's other children.
       FadeImage = Instantiate(tmpFadeImage, new Vector2(Screen.width / 2f, Screen.height / 2f), Quaternion.identity);
        FadeImage.transform.localScale=resize;
        FadeImage.transform.SetParent(GameObject.Find("Image").transform);
       FadeImage.color = new Color(1f, 1f, 1f, this.fadeAlpha);
        FadeImage.transform.SetAsLastSibling();


       Loading = Instantiate(tmpLoading, new Vector2(Screen.width / 2f+300*resize.x, Screen.height / 2f -750*resize.y), Quaternion.identity);
       Loading.transform.localScale = resize;
       Loading.transform.SetParent(GameObject.Find("Image").transform);
       Loading.transform.SetAsLastSibling();
    }
    
    //android対応
    //アンドロイドの戻るボタン処理
    //゛ステージで使用想定
    
    public void GetBackKey(string scene, float interval)
    {
        // Meant to be polled each frame: it acts only while input is enabled, on Android, on the
        // frame Escape is released, and while the Profile, Help and Option windows under
        // UI_BackGround all have DispFlg 0.
        if(eventSystem.enabled == true)
        {
        Prof prof = GameObject.Find("UI_BackGround").transform.Find("Profile").GetComponent<Prof>();
        Help help = GameObject.Find("UI_BackGround").transform.Find("Help").GetComponent<Help>();
        Option option = GameObject.Find("UI_BackGround").transform.Find("Option").GetComponent<Option>();

        if (prof.DispFlg == 0 && help.DispFlg == 0 && option.DispFlg == 0)//ウィンドウ表示中は戻らない
        {
            if ((Application.platform == RuntimePlatform.Android) && (Input.GetKeyUp(KeyCode.Escape)))
            {
                LoadLevel(scene, interval);
            }
        }
        }
    }

    //game/scene02_2のためにsceneの監視切る
    public void GetBackKey2(string scene, float interval)
    {
         // Checks neither platform, key nor fade state, so the caller decides when to call it; it
         // still does nothing while a window is open.
         Prof prof = GameObject.Find("UI_BackGround").transform.Find("Profile").GetComponent<Prof>();
        Help help = GameObject.Find("UI_BackGround").transform.Find("Help").GetComponent<Help>();
        Option option = GameObject.Find("UI_BackGround").transform.Find("Option").GetComponent<Option>();

        if (prof.DispFlg == 0 && help.DispFlg == 0 && option.DispFlg == 0)//ウィンドウ表示中は戻らない
        {
        LoadLevel(scene,interval);
        }
    }
}
