/*
 * Declares FoxConfig, a plain holder of iOS, Android and shared settings that Fox.activate passes
 * on; it has no behavior.
 */
using UnityEngine;

namespace Cyz
{
	public class FoxConfig
	{ 
		// iOS
		public int iOSAppId;
		public string iOSAppKey;
		public string iOSAppSalt;
		public bool iOSWebViewTrackingEnabled;
		public bool iOSCustomizedUserAgentEnabled;

		// Android
		public int androidAppId;
		public string androidAppKey;
		public string androidAppSalt;

		// 共通
		public string serverUrl;
		public string analyticsServerUrl;
		public bool isDebug;
	}
}
