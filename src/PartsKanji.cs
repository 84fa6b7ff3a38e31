/*
 * Chooses the kanji for the current piece and advances the next-kanji queue. On the first call
 * (NextKanjiFlg 3) it draws a random stage kanji into slot 0. Later calls shift slot 1 into slot
 * 0, empty slot 1 and set the flag to 1, which starts the shift chain in NextKanji_Second and
 * NextKanji_First. In both cases tmpKanjiNo becomes the matching index in
 * KanjiFormation.PartsKanji, which GetKanjiNo returns.
 */
using System;	//Math.Absを使う為に記載
using System.Security.Cryptography;	//乱数生成に使う
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Common;

public class PartsKanji : MonoBehaviour
{
	//紐づける先はList<string>なので、注意
	//Partsは、漢字を構成する部分。

	private Text		Piecetext;
	
	private int			tmpKanjiNo;
	
	public void Init()
	{
		//Fieldに生成したブロックとは別に、UIにおいてある「第1漢字」ブロックに対して
		//漢字パーツ配列にある漢字を代入
		Piecetext	= GetComponent<Text>();
		
		//SkipFlgの状態をみて、Piecetext.textに漢字を放り込む
		if (TetojisCore.NextKanjiFlg == 3)
		{
			int randamNo = 0;//出題する漢字決定（Titleで決めないのは、シーン遷移で変数が残らないから）
			
			byte[] data	= new byte[4];						//byte型の配列（dataというデータを取る）を作成
			using RNGCryptoServiceProvider randam = new RNGCryptoServiceProvider();//乱数の作成。
			randam.GetBytes(data);							//dataに乱数入れ込み
			randamNo	= BitConverter.ToInt32(data, 0);	//最初の4バイトを符号付き整数値に変換
			randamNo	= Math.Abs(randamNo % TetojisCore.ThisStageKanji.Length);	//現段階の漢字数で割った余りを求める＝出題する漢字を決定
			
			// The search starts at 1, so entry 0 is never matched; if nothing matches, tmpKanjiNo
			// keeps its previous value.
			for(int i = 1; i < KanjiFormation.PartsKanji.Count; i ++)
			{
				if (KanjiFormation.PartsKanji[i].CompareTo(TetojisCore.ThisStageKanji[randamNo].ToString()) == 0)
				{
					tmpKanjiNo = i;
					break;
				}
			}
			Piecetext.text	= KanjiFormation.PartsKanji[tmpKanjiNo].ToString();
			TetojisCore.NextKanjiNo[0] = randamNo;
			TetojisCore.NextKanjiFlg = 4;
		}
		else
		{
			for(int i = 1; i < KanjiFormation.PartsKanji.Count; i ++)
			{
				if (KanjiFormation.PartsKanji[i].CompareTo(TetojisCore.ThisStageKanji[TetojisCore.NextKanjiNo[1]].ToString()) == 0)
				{
					tmpKanjiNo = i;
					break;
				}
			}
			// Shows the stage kanji itself, which equals PartsKanji[tmpKanjiNo] whenever the
			// search found a match.
			Piecetext.text	= TetojisCore.ThisStageKanji[TetojisCore.NextKanjiNo[1]].ToString();
			TetojisCore.NextKanjiNo[0] = TetojisCore.NextKanjiNo[1];
			TetojisCore.NextKanjiNo[1] = 999;
			TetojisCore.NextKanjiFlg = 1;
		}
	}
	
	public int GetKanjiNo()
	{
		return tmpKanjiNo;
	}
}
