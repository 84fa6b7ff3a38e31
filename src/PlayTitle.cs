using UnityEngine;

public class PlayTitle : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		// タイトルへ

		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel ("01_Title/01_Title",1.0f);
	}
}
