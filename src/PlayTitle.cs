using UnityEngine;

public class PlayTitle : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// F.O.X 計測（起動時）キーはアプリ固有
		Cyz.Fox.activate (new Cyz.FoxConfig ());
		Cyz.Fox.trackInstall ();
		Cyz.Fox.trackSession ();
		
		// タイトルへ

		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("01_Title/01_Title",1.0f);
	}
}
