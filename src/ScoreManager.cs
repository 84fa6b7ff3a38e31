/*
 * Copies TetojisCore.Score into this Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Common;

public class ScoreManager : MonoBehaviour
{
	Text	text;

	void Start()
	{
		text	= GetComponent<Text>();
	}
	
	void Update()
	{
		text.text	= TetojisCore.Score.ToString();
	}
}
