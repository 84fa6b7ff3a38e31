/*
 * Detects whether pieces on the playing field form a composed kanji and applies the result. A
 * caller passes the part index of the piece at (x,y) and a candidate composed-kanji index to one
 * of the KanjiFormation_N checks. Each check compares the four-slot part codes in
 * UnionKanji_PartsUniCode with the PartsKanji_UniCode of neighbouring cells in FieldMap. On a
 * match it calls Kanji_ColorChange on each involved cell, which confirms the cell in FieldMap and
 * sets CHK_SEARCHED in FieldMap_OtherInfo. For one representative cell, Kanji_Change writes the
 * composed kanji and records it in TetojisCore.SuccessKanji. The tables and field arrays are
 * static and shared with every other script.
 */
using System.Collections.Generic;
using System.IO;	//HDDアクセスに使う。
using System;	//BitConverterを使うために記載する。
using System.Linq;	//KeyOf取得に使う。
using System.Security.Cryptography;	//ランダム生成に使う。
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Common;

/// <summary>
/// Board state lives in static members, so every caller shares one field; the instance members
/// exist only to feed Start.
/// </summary>
public class KanjiFormation : MonoBehaviour
{
	//漢字組み立ての形（Kanji_UnionDataの組み立て番号、KanjiFormation_1～7）
	public enum FormationType
	{
		Left_Right = 1,
		Up_Down,
		Up_Left_DownLeft,
		UpLeft_Wrap,
		Up_Down_Left,
		Up_Right_DownRight,
		Up_RightDown_LeftDown,
	}

	//FieldMap_OtherInfoの判定用フラグ
	public enum OtherFlag
	{
		/// <summary>
		/// space combines four POS_INFO bits into one mask, while the other members alias single
		/// POS_INFO bits, so each can be tested against a FieldMap_OtherInfo cell with a bitwise
		/// AND.
		/// </summary>
		space = POS_INFO.MAX | POS_INFO.HALF_HEIGHT | POS_INFO.HALF_WIDTH | POS_INFO.QUARTER,
		right = POS_INFO.HALF_HEIGHT,
		up = POS_INFO.HALF_WIDTH,
		down = POS_INFO.DOWN,
		guide = POS_INFO.FLG_REMOVE,
	}

	//漢字組み立ての判定に使用するフィールド（ナンバー付き変数）
	public static int[,]	FieldMap			= new int[Define.FIELD_WIDTH, Define.FIELD_HEIGHT];		//漢字リスト（０～２１せいせいすう。９９９＋（０～２１）は漢字確定）
	/// <summary>
	/// Piece ID per cell; the methods below look up the scene object named "Piece" plus this ID, so
	/// it must name a live piece or GameObject.Find returns null.
	/// </summary>
	public static int[,]	FieldMap_ID			= new int[Define.FIELD_WIDTH, Define.FIELD_HEIGHT];
	/// <summary>
	/// Methods in this class only OR bits into these cells; none clear them.
	/// </summary>
	public static int[,]	FieldMap_OtherInfo	= new int[Define.FIELD_WIDTH, Define.FIELD_HEIGHT];		//漢字生成の5判定|消える判定|上がってくる判定
	
	//部首と画数（テトリス辞典仕様）のリスト
	public static List<string>	PartsKanji			= new List<string>();		//漢字部分の漢字（５二イチ）
	/// <summary>
	/// Parallel to PartsKanji: the same index gives a part's string and its code, and FieldMap
	/// values of unconfirmed cells are used directly as indexes into this list.
	/// </summary>
	public static List<int>		PartsKanji_UniCode	= new List<int>();			//漢字部分の漢字のユニコード（５二イチ）
	public static List<string>	UnionKanji			= new List<string>();		//漢字組み立ての漢字（５二イチ）
	public static List<int>		UnionKanji_UniCode	= new List<int>();			//漢字組み立ての漢字のユニコード（５二イチ）
	/// <summary>
	/// Flat table with four slots per composed kanji: kanji k, slot s sits at k*4 + s, e.g. kanji
	/// 3, slot 1 is index 13. Two-part formations read slots 0 and 1, three-part ones slots 0 to 2,
	/// and KanjiFormation_7 all four.
	/// </summary>
	public static List<int>		UnionKanji_PartsUniCode	= new List<int>();			//漢字組み立ての各部品のユニコード
	
	//部首と画数（Wikipedia仕様）のリスト
	public static List<string>	Kanji_Busyu			= new List<string>();		//漢字のリスト（５二イチ）
	public static List<int>		Kanji_Kakusuu		= new List<int>();			//漢字の画数（５二イチ）
	public static List<string>	Kanji_On			= new List<string>();		//漢字の音読みリスト（５二イチ）
	public static List<string>	Kanji_Kun			= new List<string>();		//漢字の訓読みリスト（５二イチ）
	
	//現在列挙されている漢字組み立て
	public static List<int>		UnionKanjiFormation	= new List<int>();			//漢字組み立て管理リスト
	
	/// <summary>
	/// Inspector-assigned objects copied into the static explosion_tmp in Start so static code can
	/// reach them.
	/// </summary>
	public GameObject	explosion1;
	public GameObject	explosion2;
	public GameObject	explosion3;
	public static GameObject explosion_s;
	public static GameObject[] explosion_tmp = new GameObject[3];
	
	/// <summary>
	/// Reset to 0 whenever Kanji_ColorChange confirms a cell.
	/// </summary>
	public static int		GuidePiece;
	
	public static bool		RemoveFlg;
	public static bool		DownFlg;
	
	public static List<int>			RemovePieceInfo	= new List<int>();
	public static List<Vector3>		RemovePiecePos	= new List<Vector3>();
	public static List<GameObject>	RemoveObj		= new List<GameObject>();
	public static List<GameObject>	DownObj			= new List<GameObject>();
	
	/// <summary>
	/// Text of the "+N秒" popup; PlusTimer sets it and PlusTimerDisp fades it together with
	/// PlusTimeBack.
	/// </summary>
	public static Text	PlusTime;
	public static float	PlusTime_Alpha;
	public static Image	PlusTimeBack;
	
	/// <summary>
	/// Fills the statics from this instance, so the static methods rely on one instance having
	/// started; if no PlusTimerBack object exists, GetComponent is called on null and throws.
	/// </summary>
	void Start()
	{
		explosion_tmp[0] = explosion1;
		explosion_tmp[1] = explosion2;
		explosion_tmp[2] = explosion3;
		RemoveFlg = false;
		DownFlg = false;
		PlusTime_Alpha = 0.0f;
		GuidePiece = 0;
		PlusTimeBack = GameObject.Find("PlusTimerBack").GetComponent<Image>();
	}
	
	/// <summary>
	/// Confirms one cell as part of composed kanji kanjiNo. It tints the PieceImage pink, marks the
	/// cell searched and stores 999 + kanjiNo in FieldMap, which separates it from a raw part
	/// index. With isPOS_3 set, the cell is the representative: Kanji_Change puts the composed
	/// kanji on the image's Text child and the image is kept. Otherwise the PieceImage object is
	/// destroyed.
	/// </summary>
	public static void Kanji_ColorChange(int x, int y, int kanjiNo, bool isPOS_3 = false)
	{
		GameObject		P_Image		= GameObject.Find("Piece" + (FieldMap_ID[x, y]).ToString()).transform.Find("PieceImage").gameObject;
		P_Image.GetComponent<Image>().color			= new Color(255f/255f, 200f/255f, 200f/255f);
		
		FieldMap_OtherInfo[x, y]	|= (int)CHECK_INFO.CHK_SEARCHED;
		GuidePiece	= 0;
		
		//漢字作成時、Image＋テキストならTextを書き換え、Imageは残しておく。
		if (isPOS_3)
		{
			Kanji_Change(x, y, kanjiNo);
			
			//漢字確定は別判定で
			FieldMap[x, y]			= 999 + kanjiNo;
		}
		//ImageかTextのどちらか一択なら、Text（漢字の文字列）のほう残しておく。
		//Imageは消しておく。
		else
		{
			//漢字確定
			FieldMap[x, y]			= 999 + kanjiNo;
			Destroy(P_Image);
		}
	}
	
	/// <summary>
	/// Shows composed kanji kanjiNo on the piece at (x,y): it resets the PieceImage scale to 1,
	/// plays the success sound and sets the Text child under the image. A kanji seen for the first
	/// time is added to SuccessKanji, and if its first character is also missing from DicKanji it
	/// is appended to NewSuccessKanji too.
	/// </summary>
	public static void Kanji_Change(int x, int y, int kanjiNo)
	{
		GameObject	P_Image;
		
		P_Image	= GameObject.Find("Piece" + (FieldMap_ID[x, y]).ToString()).transform.Find("PieceImage").gameObject;
		P_Image.GetComponent<RectTransform>().localScale = new Vector3(
			1f,
			1f,
			1f
		);
		
		AudioManager.Instance.PlaySE("kanji_ok");
		P_Image	= GameObject.Find("Piece" + (FieldMap_ID[x, y]).ToString()).transform.Find("PieceImage").gameObject.transform.Find("Text").gameObject;
		P_Image.GetComponent<Text>().text	= UnionKanji[kanjiNo];
		
		bool	flg		= false;
		
		// Linear scan, so a kanji already in SuccessKanji is never added twice.
		for (int i = 0; i < TetojisCore.SuccessKanji.Count; i++)
		{
			if (TetojisCore.SuccessKanji[i] == UnionKanji[kanjiNo])
			{
				flg	= true;
				break;
			}
		}
		
		if (flg == false)
		{
			int count = 0;

			TetojisCore.SuccessKanji.Add(UnionKanji[kanjiNo]);
			
			// count reaches DicKanji.Length only when the loop ends without a break, meaning the
			// character was not found; e.g. with Length 10 and a hit at index 4, count stops at 4
			// and nothing is appended.
			for (int i = 0; i < TetojisCore.DicKanji.Length; i ++)
			{
				if (TetojisCore.DicKanji[i] == UnionKanji[kanjiNo][0])
				{
					break;
				}
				count++;
			}
			if (count == TetojisCore.DicKanji.Length)
			{
				TetojisCore.NewSuccessKanji += UnionKanji[kanjiNo][0];
			}
		}
	}
	
	//漢字列挙時、タメし用に丹念に作成。
	//リザルト実装時は特に必要ない、というか邪魔
	public static void Debug_DicMaxUnion(int kanjiNo)
	{	
		// Same SuccessKanji and NewSuccessKanji bookkeeping as Kanji_Change, but with no sound and
		// no change to any piece.
		bool	flg		= false;
		
		for (int i = 0; i < TetojisCore.SuccessKanji.Count; i++)
		{
			if (TetojisCore.SuccessKanji[i] == UnionKanji[kanjiNo])
			{
				flg	= true;
				break;
			}
		}
		
		if (flg == false)
		{
			int count = 0;

			TetojisCore.SuccessKanji.Add(UnionKanji[kanjiNo]);
			
			for (int i = 0; i < TetojisCore.DicKanji.Length; i ++)
			{
				if (TetojisCore.DicKanji[i] == UnionKanji[kanjiNo][0])
				{
					break;
				}
				count++;
			}
			if (count == TetojisCore.DicKanji.Length)
			{
				TetojisCore.NewSuccessKanji += UnionKanji[kanjiNo][0];
			}
		}
	}
	
	/// <summary>
	/// Like Debug_DicMaxUnion but reads PartsKanji, so kanjiNo here is a part index, not a
	/// composed-kanji index.
	/// </summary>
	public static void Debug_DicMaxParts(int kanjiNo)
	{	
		bool	flg		= false;
		
		for (int i = 0; i < TetojisCore.SuccessKanji.Count; i++)
		{
			if (TetojisCore.SuccessKanji[i] == PartsKanji[kanjiNo])
			{
				flg	= true;
				break;
			}
		}
		
		if (flg == false)
		{
			int count = 0;

			TetojisCore.SuccessKanji.Add(PartsKanji[kanjiNo]);
			
			for (int i = 0; i < TetojisCore.DicKanji.Length; i ++)
			{
				if (TetojisCore.DicKanji[i] == PartsKanji[kanjiNo][0])
				{
					break;
				}
				count++;
			}
			if (count == TetojisCore.DicKanji.Length)
			{
				TetojisCore.NewSuccessKanji += PartsKanji[kanjiNo][0];
			}
		}
	}
	
	/// <summary>
	/// Adds seconds to the shared TimeCnt and restarts the popup at full opacity. TimerManager caps
	/// TimeCnt at 60 every frame, so 55 + 10 ends up shown as 60.
	/// </summary>
	public static void PlusTimer(int time)
	{
		TetojisCore.TimeCnt	+= time;
		PlusTime.text		= "+" + time.ToString() + "秒";
		PlusTime_Alpha		= 255f;
	}
	
	/// <summary>
	/// Meant to run once per frame: alpha drops by 5 per call, so a full 255 fades to 0 after 51
	/// calls. Both colours are still rewritten after that.
	/// </summary>
	public static void PlusTimerDisp()
	{
		if (PlusTime_Alpha > 0)
		{
			PlusTime_Alpha	-= 5;
		}
		
		//Text
		PlusTime.color		= new Color(1, 1, 1, PlusTime_Alpha / 255);
		//Image
		PlusTimeBack.color	= new Color(0, 0, 0, PlusTime_Alpha / 255);
	}
	
	/// <summary>
	/// Two parts in one row: the piece at (x,y) is slot partsNo, and column x2 must hold the other
	/// slot (1 when partsNo is 0, otherwise 0). The cell holding slot 0 gets FORMATION_1 and the
	/// composed text. Row y+1 of both columns is marked searched, so y+1 must lie inside the field.
	/// If either part differs, it returns false and changes nothing.
	/// </summary>
	public static  bool KanjiFormation_1(int kanjiPartsNo, int kanjiData, int partsNo, int x2, int x, int y)
	{
		if (UnionKanji_PartsUniCode[(kanjiData * 4) + partsNo] == PartsKanji_UniCode[kanjiPartsNo])
		{
			if (UnionKanji_PartsUniCode[(kanjiData * 4) + ((partsNo == 0) ? 1 : 0)] == PartsKanji_UniCode[FieldMap[x2, y]])
			{
				//漢字が横並びに生成確認（部品分）
				bool leftPartsFlg = false;
				bool rightPartsFlg = true;
				if(partsNo == 0)
				{
					leftPartsFlg = true;
					rightPartsFlg = false;
					FieldMap_OtherInfo[x, y]	|= (int)POS_INFO.FORMATION_1;
				}
				else
				{
					FieldMap_OtherInfo[x2, y]	|= (int)POS_INFO.FORMATION_1;
				}
				Kanji_ColorChange(x, y, kanjiData, leftPartsFlg);
				FieldMap_OtherInfo[x, y + 1]|= (int)CHECK_INFO.CHK_SEARCHED;
				
				Kanji_ColorChange(x2, y, kanjiData, rightPartsFlg);
				FieldMap_OtherInfo[x2, y + 1] |= (int)CHECK_INFO.CHK_SEARCHED;
				
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Three-part shape entered from its slot-0 cell at (x,y): slot 1 must be at (x+1,y+1) and slot
	/// 2 at (x+1,y). The slot-0 cell is the representative with FORMATION_2, and (x,y+1), the
	/// fourth cell of the 2×2 block, is only marked searched.
	/// </summary>
	public static  bool KanjiFormation_2_0(int kanjiPartsNo, int kanjiData, int x, int y)
	{
		if (UnionKanji_PartsUniCode[(kanjiData * 4) + 0] == PartsKanji_UniCode[kanjiPartsNo] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 1] == PartsKanji_UniCode[FieldMap[x + 1, y + 1]] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 2] == PartsKanji_UniCode[FieldMap[x + 1, y]])
		{
			//漢字が縦＋斜め４方並び
			Kanji_ColorChange(x, y, kanjiData, true);
			FieldMap_OtherInfo[x, y]			|= (int)POS_INFO.FORMATION_2;
			FieldMap_OtherInfo[x, y + 1]		|= (int)CHECK_INFO.CHK_SEARCHED;

			Kanji_ColorChange(x + 1, y + 1, kanjiData);
			Kanji_ColorChange(x + 1, y, kanjiData);
			
			return true;
		}
		return false;
	}
	/// <summary>
	/// Same shape as KanjiFormation_2_0 entered from slot 1. Shifting by (-1,-1) lands on the same
	/// cells, so the same slot-0 cell gets FORMATION_2 and (x-1,y) is the cell marked searched.
	/// </summary>
	public static  bool KanjiFormation_2_1(int kanjiPartsNo, int kanjiData, int x, int y)
	{
		if (UnionKanji_PartsUniCode[(kanjiData * 4) + 1] == PartsKanji_UniCode[kanjiPartsNo] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 0] == PartsKanji_UniCode[FieldMap[x - 1, y - 1]] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 2] == PartsKanji_UniCode[FieldMap[x, y - 1]])
		{
			//漢字が縦＋斜め４方並び
			Kanji_ColorChange(x, y, kanjiData);
			FieldMap_OtherInfo[x - 1, y]		|= (int)CHECK_INFO.CHK_SEARCHED;
			
			Kanji_ColorChange(x - 1, y - 1, kanjiData, true);
			FieldMap_OtherInfo[x - 1, y - 1]	|= (int)POS_INFO.FORMATION_2;
			
			Kanji_ColorChange(x, y - 1, kanjiData);
			
			return true;
		}
		return false;
	}
	/// <summary>
	/// Three-part shape entered from slot 2, with slot 0 at (x-1,y+1) and slot 1 at (x-1,y). The
	/// slot-1 cell gets FORMATION_3 and the text, and (x,y+1) completes the 2×2 block as a searched
	/// cell.
	/// </summary>
	public static  bool KanjiFormation_3_2(int kanjiPartsNo, int kanjiData, int x, int y)
	{
		if (UnionKanji_PartsUniCode[(kanjiData * 4) + 2] == PartsKanji_UniCode[kanjiPartsNo] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 0] == PartsKanji_UniCode[FieldMap[x - 1, y + 1]] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 1] == PartsKanji_UniCode[FieldMap[x - 1, y]])
		{
			//漢字が縦＋斜め４方並び
			Kanji_ColorChange(x, y, kanjiData);
			FieldMap_OtherInfo[x - 1, y]		|= (int)POS_INFO.FORMATION_3;
			FieldMap_OtherInfo[x, y + 1]		|= (int)CHECK_INFO.CHK_SEARCHED;

			Kanji_ColorChange(x - 1, y + 1, kanjiData);
			Kanji_ColorChange(x - 1, y, kanjiData, true);
			
			return true;
		}
		return false;
	}
	/// <summary>
	/// Same shape as KanjiFormation_3_2 seen from slot 0, with slot 1 at (x,y-1) and slot 2 at
	/// (x+1,y-1). The slot-1 cell is again the representative, and (x+1,y) is marked searched.
	/// </summary>
	public static  bool KanjiFormation_3_0(int kanjiPartsNo, int kanjiData, int x, int y)
	{
		if (UnionKanji_PartsUniCode[(kanjiData * 4) + 0] == PartsKanji_UniCode[kanjiPartsNo] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 1] == PartsKanji_UniCode[FieldMap[x, y - 1]] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 2] == PartsKanji_UniCode[FieldMap[x + 1, y - 1]])
		{
			//漢字が縦＋斜め４方並び
			Kanji_ColorChange(x, y, kanjiData);
			FieldMap_OtherInfo[x, y - 1]		|= (int)POS_INFO.FORMATION_3;
			FieldMap_OtherInfo[x + 1, y]		|= (int)CHECK_INFO.CHK_SEARCHED;
			Kanji_ColorChange(x + 1, y - 1, kanjiData);

			Kanji_ColorChange(x, y - 1, kanjiData, true);
			
			return true;
		}
		return false;
	}
	/// <summary>
	/// Column version of KanjiFormation_1: row y2 of column x must hold the other slot. Here the
	/// cell not holding slot 0 gets FORMATION_4 and the text, the reverse of KanjiFormation_1.
	/// Column x+1 of both rows is marked searched.
	/// </summary>
	public static  bool KanjiFormation_4(int kanjiPartsNo, int kanjiData, int partsNo, int y2, int x, int y)
	{
		if (UnionKanji_PartsUniCode[(kanjiData * 4) + partsNo] == PartsKanji_UniCode[kanjiPartsNo])
		{
			if (UnionKanji_PartsUniCode[(kanjiData * 4) + ((partsNo == 0) ? 1 : 0)] == PartsKanji_UniCode[FieldMap[x, y2]])
			{
				//漢字が横並びに生成確認（source左右逆です）
				bool leftPartsFlg = true;
				bool rightPartsFlg = false;
				if(partsNo == 0)
				{
					leftPartsFlg = false;
					rightPartsFlg = true;
					FieldMap_OtherInfo[x, y2]	|= (int)POS_INFO.FORMATION_4;
				}
				else
				{
					FieldMap_OtherInfo[x, y]	|= (int)POS_INFO.FORMATION_4;
				}
				Kanji_ColorChange(x, y, kanjiData, leftPartsFlg);
				FieldMap_OtherInfo[x + 1, y]|= (int)CHECK_INFO.CHK_SEARCHED;
				
				Kanji_ColorChange(x, y2, kanjiData, rightPartsFlg);
				FieldMap_OtherInfo[x + 1, y2] |= (int)CHECK_INFO.CHK_SEARCHED;
				
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Three parts with slot 0 at (x,y), slot 1 at (x+1,y) and slot 2 at (x,y-1). The slot-2 cell
	/// gets FORMATION_5 and the text, and the fourth corner (x+1,y-1) is marked searched.
	/// </summary>
	public static  bool KanjiFormation_5_0(int kanjiPartsNo, int kanjiData, int x, int y)
	{
		if (UnionKanji_PartsUniCode[(kanjiData * 4) + 0] == PartsKanji_UniCode[kanjiPartsNo] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 1] == PartsKanji_UniCode[FieldMap[x + 1, y]] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 2] == PartsKanji_UniCode[FieldMap[x, y - 1]])
		{
			//漢字が縦＋斜め４方並び
			Kanji_ColorChange(x, y, kanjiData);
			Kanji_ColorChange(x + 1, y, kanjiData);
			Kanji_ColorChange(x, y - 1, kanjiData, true);
			
			FieldMap_OtherInfo[x, y - 1]		|= (int)POS_INFO.FORMATION_5;
			FieldMap_OtherInfo[x + 1, y - 1]	|= (int)CHECK_INFO.CHK_SEARCHED;
			
			return true;	
		}
		return false;
	}
	/// <summary>
	/// Entered from the slot-1 cell. On a match it confirms (x,y) and (x-1,y), gives FORMATION_5
	/// and the text to (x-1,y-1), and marks (x,y-1) searched.
	/// </summary>
	public static  bool KanjiFormation_5_1(int kanjiPartsNo, int kanjiData, int x, int y)
	{
		if (UnionKanji_PartsUniCode[(kanjiData * 4) + 1] == PartsKanji_UniCode[kanjiPartsNo] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 0] == PartsKanji_UniCode[FieldMap[x - 1, y]] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 2] == PartsKanji_UniCode[FieldMap[x, y - 1]])
		{
			//漢字が縦＋斜め４方並び
			Kanji_ColorChange(x, y, kanjiData);
			Kanji_ColorChange(x - 1, y, kanjiData);
			Kanji_ColorChange(x - 1, y - 1, kanjiData, true);
			
			FieldMap_OtherInfo[x - 1, y - 1]	|= (int)POS_INFO.FORMATION_5;
			FieldMap_OtherInfo[x, y - 1]		|= (int)CHECK_INFO.CHK_SEARCHED;
			
			return true;
		}
		return false;
	}
	/// <summary>
	/// Same cell layout as KanjiFormation_3_0 (slot 1 at (x,y-1), slot 2 at (x+1,y-1)) but writes
	/// FORMATION_6. The slot-1 cell is the representative, and (x+1,y) is marked searched.
	/// </summary>
	public static bool KanjiFormation_6(int kanjiPartsNo, int kanjiData, int x, int y)
	{
		if (UnionKanji_PartsUniCode[(kanjiData * 4) + 0] == PartsKanji_UniCode[kanjiPartsNo] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 1] == PartsKanji_UniCode[FieldMap[x, y - 1]] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 2] == PartsKanji_UniCode[FieldMap[x + 1, y - 1]])
		{
			//漢字が縦＋斜め４方並び
			Kanji_ColorChange(x, y, kanjiData);
			Kanji_ColorChange(x, y - 1, kanjiData, true);
			FieldMap_OtherInfo[x, y - 1]		|= (int)POS_INFO.FORMATION_6;
			Kanji_ColorChange(x + 1, y - 1, kanjiData);
			FieldMap_OtherInfo[x + 1, y]		|= (int)CHECK_INFO.CHK_SEARCHED;
			
			return true;
		}
		return false;
	}
	/// <summary>
	/// KanjiFormation_6 entered from slot 1, with slot 0 at (x,y+1) and slot 2 at (x+1,y); (x,y)
	/// itself is the representative.
	/// </summary>
	public static bool KanjiFormation_6_1(int kanjiPartsNo, int kanjiData, int x, int y)
	{
		if (UnionKanji_PartsUniCode[(kanjiData * 4) + 1] == PartsKanji_UniCode[kanjiPartsNo] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 0] == PartsKanji_UniCode[FieldMap[x, y + 1]] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 2] == PartsKanji_UniCode[FieldMap[x + 1, y]])
		{
			//漢字が縦＋斜め４方並び
			Kanji_ColorChange(x, y, kanjiData, true);
			FieldMap_OtherInfo[x, y]			|= (int)POS_INFO.FORMATION_6;
			Kanji_ColorChange(x, y + 1, kanjiData);
			Kanji_ColorChange(x + 1, y, kanjiData);
			FieldMap_OtherInfo[x + 1, y + 1]	|= (int)CHECK_INFO.CHK_SEARCHED;
			
			return true;
		}
		return false;
	}
	/// <summary>
	/// KanjiFormation_6 entered from slot 2, with slot 1 at (x-1,y) and slot 0 at (x-1,y+1). Slot 1
	/// is compared before slot 0, but with &amp;&amp; the order only decides which comparison fails
	/// first.
	/// </summary>
	public static  bool KanjiFormation_6_2(int kanjiPartsNo, int kanjiData, int x, int y)
	{
		if (UnionKanji_PartsUniCode[(kanjiData * 4) + 2] == PartsKanji_UniCode[kanjiPartsNo] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 1] == PartsKanji_UniCode[FieldMap[x - 1, y]] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 0] == PartsKanji_UniCode[FieldMap[x - 1, y + 1]])
		{
			//漢字が縦＋斜め４方並び
			Kanji_ColorChange(x, y, kanjiData);
			Kanji_ColorChange(x - 1, y, kanjiData, true);
			FieldMap_OtherInfo[x - 1, y]		|= (int)POS_INFO.FORMATION_6;
			Kanji_ColorChange(x - 1, y + 1, kanjiData);
			FieldMap_OtherInfo[x, y + 1]		|= (int)CHECK_INFO.CHK_SEARCHED;
			
			return true;
		}
		return false;
	}
	/// <summary>
	/// Four parts filling a 2×2 block: slots 0 and 1 on row y, slots 2 and 3 on row y-1. All four
	/// cells are confirmed, so no cell needs a separate searched mark; the slot-2 cell gets
	/// FORMATION_7 and the text.
	/// </summary>
	public static  bool KanjiFormation_7_0(int kanjiPartsNo, int kanjiData, int x, int y)
	{
		if (UnionKanji_PartsUniCode[(kanjiData * 4) + 0] == PartsKanji_UniCode[kanjiPartsNo] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 1] == PartsKanji_UniCode[FieldMap[x + 1, y]] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 2] == PartsKanji_UniCode[FieldMap[x, y - 1]] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 3] == PartsKanji_UniCode[FieldMap[x + 1, y - 1]])
		{
			//漢字が縦＋斜め４方並び
			Kanji_ColorChange(x, y, kanjiData);
			Kanji_ColorChange(x + 1, y, kanjiData);
			Kanji_ColorChange(x, y - 1, kanjiData, true);
			
			FieldMap_OtherInfo[x, y - 1]		|= (int)POS_INFO.FORMATION_7;
			Kanji_ColorChange(x + 1, y - 1, kanjiData);
			
			return true;
		}
		return false;
	}
	/// <summary>
	/// KanjiFormation_7_0 entered from slot 1, shifted one column left, so the same slot-2 cell
	/// ends up as the representative.
	/// </summary>
	public static  bool KanjiFormation_7_1(int kanjiPartsNo, int kanjiData, int x, int y)
	{
		if (UnionKanji_PartsUniCode[(kanjiData * 4) + 1] == PartsKanji_UniCode[kanjiPartsNo] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 0] == PartsKanji_UniCode[FieldMap[x - 1, y]] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 2] == PartsKanji_UniCode[FieldMap[x - 1, y - 1]] &&
			UnionKanji_PartsUniCode[(kanjiData * 4) + 3] == PartsKanji_UniCode[FieldMap[x, y - 1]])
		{
			//漢字が縦＋斜め４方並び
			Kanji_ColorChange(x, y, kanjiData);
			Kanji_ColorChange(x - 1, y, kanjiData);
			Kanji_ColorChange(x - 1, y - 1, kanjiData, true);
			
			FieldMap_OtherInfo[x - 1, y - 1]	|= (int)POS_INFO.FORMATION_7;
			Kanji_ColorChange(x, y - 1, kanjiData);
			
			return true;
		}
		return false;
	}
	
}
