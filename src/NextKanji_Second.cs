/*
 * Middle slot of the next-kanji queue. Start draws slot 1 at random. Once PartsKanji has taken
 * slot 1 (flag 1, slot 1 set to 999), Update shifts slot 2 into slot 1, empties slot 2 and sets
 * the flag to 2 so NextKanji_First draws a replacement.
 */
using System;	//Math.Absを使う為に記載
using System.Security.Cryptography;	//乱数生成に使う
using UnityEngine;
using UnityEngine.UI;
using Common;

public class NextKanji_Second : MonoBehaviour
{

	private Text		Piecetext;
	
	// Use this for initialization
	void Start()
	{
		int randamNo = 0;								//出題する漢字決定（Titleで決めないのは、シーン遷移で変数が残らないから）
		Piecetext	= GetComponent<Text>();
		
		byte[] data	= new byte[4];						//byte型の配列（dataというデータを取る）を作成
		using RNGCryptoServiceProvider randam = new RNGCryptoServiceProvider();//乱数の作成。
		randam.GetBytes(data);							//dataに乱数入れ込み
		randamNo	= BitConverter.ToInt32(data, 0);	//最初の4バイトを符号付き整数値に変換
		randamNo	= Math.Abs(randamNo % TetojisCore.ThisStageKanji.Length);	//現段階の漢字数で割った余りを求める＝出題する漢字を決定
		
		Piecetext.text	= TetojisCore.ThisStageKanji[randamNo].ToString();
		TetojisCore.NextKanjiNo[1]	= randamNo;
	}

	// Update is called once per frame
	void Update()
	{
		if (TetojisCore.NextKanjiFlg == 1 &&
			TetojisCore.NextKanjiNo[1] == 999)
		{
			Piecetext.text = TetojisCore.ThisStageKanji[TetojisCore.NextKanjiNo[2]].ToString();
			TetojisCore.NextKanjiNo[1] = TetojisCore.NextKanjiNo[2];
			TetojisCore.NextKanjiNo[2] = 999;
			TetojisCore.NextKanjiFlg = 2;
		}
	}
}
