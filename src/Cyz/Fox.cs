/*
 * Exposes the F.O.X tracking calls as static methods on Fox. Each method passes its arguments
 * unchanged to the matching FoxTrackPluginAndroid call. Every method except isConversionCompleted
 * also writes a Debug.Log line.
 */
using UnityEngine;
using Cyz.Android;

namespace Cyz
{
    /// <summary>
    /// FOXアナリティックス用のプラグインスクリプト
    /// </summary>
    public class Fox
    {
        public Fox()
        {
        }

        /// <summary>
        /// ゲーム起動時にコールします
        /// </summary>
        /// <param name="config"></param>
        public static void activate(FoxConfig config)
        { 
			FoxTrackPluginAndroid.activate(config);
			Debug.Log("FOX-LIB activate");
        }

		/// <summary>
		/// アプリがインストールされたタイミングで一度コールします
		/// </summary>
		public static void trackInstall()
		{ 
			FoxTrackPluginAndroid.trackInstall();
			Debug.Log("FOX-LIB onLaunch");
		}

		/// <summary>
		/// アプリがインストールされたタイミングで一度コールします
		/// </summary>
		/// <param name="option">インストール情報のオプション</param>
		public static void trackInstall(FoxTrackOption option)
		{ 
			FoxTrackPluginAndroid.trackInstall(option);
			Debug.Log("FOX-LIB onLaunch with options");
		}
			
        /// <summary>
        /// アプリ起動ごとに呼んでください
        /// </summary>
        public static void trackSession()
        {   
            FoxTrackPluginAndroid.trackSession();
			Debug.Log("FOX-LIB session");
        }

        /// <summary>
        /// アプリ内イベントを計測する際は trackEvent を使用してください
        /// </summary>
        public static void trackEvent(FoxEvent foxEvent)
        {
			FoxTrackPluginAndroid.trackEvent(foxEvent);
			Debug.Log("FOX-LIB sendEvent");
        }

        /// <summary>
        /// 外部ブラウザへ遷移した際にコールしてください
        /// </summary>
        /// <param name="url">遷移先のURL</param>
        public static void trackEventByBrowser(string url)
        {
			FoxTrackPluginAndroid.trackEventByBrowser(url);
			Debug.Log("FOX-LIB launch external browser");
        }

        /// <summary>
        /// コンバージョン計測が完了しているかどうかを返します
        /// </summary>
        /// <returns></returns>
        public static bool isConversionCompleted()
        {
            return FoxTrackPluginAndroid.isConversionCompleted();
        }

        /// <summary>
        /// ユーザー情報を設定します
        /// </summary>
        public static void setUserInfo(string userInfo)
        {
			FoxTrackPluginAndroid.setUserInfo(userInfo);
			Debug.Log("FOX-LIB set user info");
        }

        /// <summary>
        /// ユーザー情報を取得します
        /// </summary>
        public static string getUserInfo()
        {
			// The getters log before forwarding, while the other calls log afterwards.
			Debug.Log("FOX-LIB get user info");
            return FoxTrackPluginAndroid.getUserInfo();
        }

        /// <summary>
        /// xuniq ID を取得します
        /// </summary>
        public static string getXuniqId()
        {
			Debug.Log("FOX-LIB get xuniq id");
			return FoxTrackPluginAndroid.getXuniqId();
        }
    }
}
