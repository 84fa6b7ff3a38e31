/*
 * Shows the current score with the points suffix, rewriting the Text every frame so that it
 * follows Common.TetojisCore.Score.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Result_Score : MonoBehaviour {

    Text txt;
    
	// Use this for initialization
	void Start () {
        txt = this.GetComponent<Text>();
	}

    //リザルト表示
    void Update()
    {
        txt.text = Common.TetojisCore.Score.ToString() + "点";
        
    }

}
