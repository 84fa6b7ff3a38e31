using UnityEngine;
using UnityEngine.UI;

public class DebugWindow : MonoBehaviour {
    Text text = null;

	// Use this for initialization
	void Start ()
    {
        text = GetComponent<Text>();
	}

    // Update is called once per frame
    void Update ()
    {
    }
}
