using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class AdmobManager : SingletonMonoBehaviour<AdmobManager>
{
    //------------------- id設定-------------------
    //アンドロイドのid
    public string Android_Banner; //バナー
    public string Android_Interstitial; //インタースティシャル
    public string Android_Video; //リワード
    //ios id----
    public string ios_Banner; //バナー
    public string ios_Interstitial; //インタースティシャル
    public string ios_Video; //リワード
    //-------------------------------------------

    //---------------------------
    // 定義済みのユニット IDを使用してインタースティシャル広告を読み込みます。
    InterstitialAd interstitial;
    // 定義済みのユニット IDを使用してリワード広告を読み込みます。
    RewardBasedVideoAd rewardBasedVideo;
    //---------------------------
    // 定義済みのユニット IDを使用してインタースティシャル広告を読み込みます。
    AdRequest request;
    //動画広告
    AdRequest requestVideo;
    //---------------------------
    //バナー広告
    private BannerView bannerView;
    //---------------------------

    // 閉じたかどうか
    private bool is_close_interstitial;  // 現在の広告が閉じているかどうか
    //---------------------------
    // 動画
    private bool rewardBasedEventHandlersSet;
    //---------------------------
    // バナー
    private bool is_bannerDisp;
    //---------------------------
    // 動画状態フラグ
    private int isVideo_PlayEnd;//0 再生中 1 キャンセル 2 報酬 3 エラー

    //---------------------------

    // 動画の再生状態を取得する
    public int Get_Video_PlayEnd()
    {
        return isVideo_PlayEnd;
    }

    public void SetFalse_Video_PlayEnd()
    {
        isVideo_PlayEnd = 0;
    }

    //シーンが切り替わっても破棄されない
    private void Awake()
    {
        is_bannerDisp = false;
        isVideo_PlayEnd = 0;

        if (this != Instance)
        {
            Destroy(this);
            return;
        }

        DontDestroyOnLoad(this.gameObject);

        // 最初のインタースティシャルをすぐ読み込むためコード上で呼ぶ必要があります。
        RequestInterstitial();
        RequestRewardBasedVideo();
    }

    //バナー広告の作成
    public void RequestBanner()
    {
        if (is_bannerDisp) return;

        bannerView = new BannerView(Android_Banner, AdSize.Banner, AdPosition.Bottom);


        // リクエストオブジェクトのインスタンスを作成します。
        AdRequest request = new AdRequest.Builder().Build();//読み込み失敗

        // リクエストオブジェクトを使用して、バナー広告を読み込みます。
        bannerView.LoadAd(request);

        //バナー状態フラグON
        is_bannerDisp = true;
    }

    //インタースティシャル生成
    public void RequestInterstitial()
    {
        //　現在のインタースティシャルが何も取得していないかどうか
        if (is_close_interstitial)
        {
            //　古いインタースティシャルが開放されてない場合は開放する
            interstitial.Destroy();
        }

        //AdMob上で作成した広告ユニットのIDをここに記載します。
        string unitId;
#if UNITY_IPHONE
		unitId = ios_Interstitial; // iphoneの場合

#elif UNITY_ANDROID
        unitId = Android_Interstitial;  //androidの場合
#else
        unitId = "unexpected_platform";
#endif

        // インタースティシャル広告の新しいインスタンスを作成します。
        interstitial = new InterstitialAd(unitId);

        // リクエストオブジェクトのインスタンスを作成します。
        request = new AdRequest.Builder().Build();//読み込み失敗

        // リクエストオブジェクトを使用して、インタスティシャル広告を読み込みます。
        interstitial.LoadAd(request);

        // 広告を閉じた際に呼び出されるハンドラを用意します。
        this.interstitial.OnAdClosed += this.HandleAdClosed;

        //広告が正しく取得できなかったら
        this.interstitial.OnAdFailedToLoad += this.HandleAdReLoad;

        is_close_interstitial = false;
    }

    public void RequestRewardBasedVideo()
    {
        if (rewardBasedEventHandlersSet) return;
        Maio.OnFinished += OnFinishedAd;
        Maio.OnClosedAd += OnClosedAd;
        Maio.OnFailed += OnFailed;
        rewardBasedEventHandlersSet = true;
    }

    //広告を辞めたら
    private void HandleAdClosed(object sender, EventArgs e)
    {
        is_close_interstitial = true;

        // 広告後の音量を保存したBGM音量に戻す

        AudioManager.Instance.ChangeBGMVolume(PlayerPrefs.GetFloat("BGM_VOLUME_KEY"));

        RequestInterstitial();
    }

    //　広告取得に失敗した場合は再取得を行う
    private void HandleAdReLoad(object sender, EventArgs e)
    {
        is_close_interstitial = true;

        StartCoroutine(_waitConnect());
    }

    IEnumerator _waitConnect()
    {
        while (true)
        {
            yield return new WaitForSeconds(30.0f);

            //　ネットワークに繋がってるかを判定
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                RequestInterstitial();
                break;
            }
        }
    }

    //インタースティシャル広告の表示
    public void interstitialShow()
    {
        if (interstitial.IsLoaded())
        {
            AudioManager.Instance.ChangeBGMVolume_0();

            interstitial.Show();
        }
    }

    public void pushAds()
    {
        AudioManager.Instance.ChangeBGMVolume_0();

        Maio.Show(Android_Video);
    }

    public void OnFinishedAd(string zoneId, int playtime, bool skipped, string rewardParam)
    {
        isVideo_PlayEnd = 2;

        AudioManager.Instance.ChangeBGMVolume(PlayerPrefs.GetFloat("BGM_VOLUME_KEY"));
    }

    /// <param name="zoneId"> 広告ゾーンID </param>
    public void OnClosedAd(string zoneId)
    {
        if (isVideo_PlayEnd != 2)
        {
            // 報酬が渡されていない場合はフラグをキャンセルに変更
            isVideo_PlayEnd = 1;
        }
        

        //ビデオを再読み込み
        RequestRewardBasedVideo();
    }

    public void OnFailed(string zoneId, Maio.FailReason reason) {
        StartCoroutine(_waitConnectReward());
    }


    IEnumerator _waitConnectReward()
    {
        while (true)
        {
            //30秒待つ
            yield return new WaitForSeconds(30.0f);

            //　ネットワークに繋がってるかを判定
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                // 30秒ごとにアド配信してくれるサーバに接続
                RequestRewardBasedVideo();
                break;
            }
        }

    }


    //*****************　バナー広告の停止 ****************

    public void StopBanner()
    {
        //RequestBannerで登録したインスタンスを削除
        is_bannerDisp = false;
        bannerView.Hide();
        bannerView.Destroy();
    }
}
