/*
 * Hides the kanji detail page by sliding it 1920 units down, undoing the 1920-unit rise that
 * PushKanjiPiece applies when a kanji is opened. On Android the back key does the same while the
 * page is raised and no Profile, Help or Option panel has a nonzero DispFlg. Once the page is
 * already down, the back key loads the home scene through FadeManager.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 辞書画面の戻るボタン
/// </summary>
/// <remarks>
/// 漢字ページを閉じる、またはホーム画面へ戻ります。
/// </remarks>
public class DicBack : MonoBehaviour
{
    /// <summary>
    /// Cached in Start from the object named KanjiPage; OnClick and the back-key branch move this
    /// same page.
    /// </summary>
    RectTransform ImageRect;
    EventSystem eventSystem;

    // Use this for initialization
    void Start()
    {
        // イベントシステムを取得
        eventSystem = FindObjectOfType<EventSystem>();
        ImageRect = GameObject.Find("KanjiPage").GetComponent<RectTransform>();
    }

    // 戻るボタンが押された時に呼ばれるイベント
    public void OnClick()
    {
        // 移動SEを鳴らす
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("move", 0.0f);
        Vector3 tmpPos = ImageRect.localPosition;

        ImageRect.localPosition = new Vector3(tmpPos.x, tmpPos.y - 1920, tmpPos.z);
    }

    // Update is called once per frame
    void Update()
    {
        // Androidが実行環境の場合
        // バックキーを押したら
        if (Application.platform == RuntimePlatform.Android)
        {
            // The key is ignored while the cached EventSystem is disabled. A world y above zero is
            // read as the page being raised; a raised page with a panel open does nothing here.
            if (Input.GetKeyUp(KeyCode.Escape) && eventSystem.enabled)
            {
                // 辞書画面なら
                if(0 < ImageRect.position.y)
                {
                    Prof profileObj = GameObject.Find("UI_BackGround").transform.Find("Profile").GetComponent<Prof>();
                    Help helpObj = GameObject.Find("UI_BackGround").transform.Find("Help").GetComponent<Help>();
                    Option option = GameObject.Find("UI_BackGround").transform.Find("Option").GetComponent<Option>();
                    // プロフィール画面・ヘルプ画面・オプション画面が開いていない場合
                    if (profileObj.DispFlg == 0 && helpObj.DispFlg == 0 && option.DispFlg == 0)
                    {
                        Vector3 tmpPos = ImageRect.localPosition;
                        ImageRect.localPosition = new Vector3(tmpPos.x, tmpPos.y - 1920, tmpPos.z);
                    }
                }
                else 
                {
                    // ホーム画面へ移動
                    SingletonMonoBehaviour<FadeManager>.Instance.GetBackKey2("02_Home/02_Home", 1.0f);
                }
            }
        }
    }
}
