/*
 * Finds a field cell where the given part kanji would join pieces already on the board to form a
 * union kanji, then marks that spot with the GuideEffect object. Search walks the cells and passes
 * each one that has the space bit and lacks the guide bit to GuideSearch. GuideSearch tries each
 * union kanji that uses the part and runs that kanji's formation test on the cell's neighbours. On
 * the first match it stores a piece ID in KanjiFormation.GuidePiece and calls GuideDisp. All data
 * comes from static KanjiFormation maps, so they must be filled before Search runs.
 */
using UnityEngine;
using Common;

namespace KanjiGuide
{
	/// <summary>
	/// パーツ漢字祖戸を管理するクラス
	/// </summary>
	public class UnionKanjiGuide : KanjiFormation
	{
		/// <summary>
		/// 　コンストラクタ
		/// </summary>
		public UnionKanjiGuide()
		{
		}
		
		/// <summary>
		/// パーツ漢字ガイド
		/// </summary>
		public static void Search(int partsKanjiNo)
		{
			//「y:12～1」「x:1～8」で探索する
			for(int y = 12; y > 0; y--)
			{
				for(int x = 1; x < 9; x++)
				{
					//マス空間がなければ探索しない
					if((KanjiFormation.FieldMap_OtherInfo[x, y] & (int)KanjiFormation.OtherFlag.space) == 0)
					{
						continue;
					}
					//予定配置マスなら探索しない
					if((KanjiFormation.FieldMap_OtherInfo[x, y] & (int)KanjiFormation.OtherFlag.guide) != 0)
					{
						continue;
					}
					//候補だしガイド漢字
					if(UnionKanjiGuide.GuideSearch(x, y, partsKanjiNo))	//●●候補だし漢字●●
					{
						// The first true result ends the whole scan.
						return;
					}
				}
			}
		}
		
		/// <summary>
		/// ガイドを表示
		/// </summary>
		private static void GuideDisp(int x, int y, int x_pos = 0, int y_pos = 0)
		{
			// Puts the marker over the object named "Piece" plus the FieldMap_ID at (x, y),
			// shifted by whole cells of 108 units. For example, x_pos = -1 and y_pos = -1 subtract
			// 108 from both localPosition.x and localPosition.y. Both objects are looked up by
			// name on every call, so they must exist in the scene.
			GameObject guideEffect = GameObject.Find("GuideEffect").gameObject;
			// Making the marker the last sibling makes Unity UI draw it after, and so above, its
			// siblings.
			guideEffect.transform.SetAsLastSibling();
			RectTransform myPieceTransform = GameObject.Find("Piece" + KanjiFormation.FieldMap_ID[x, y].ToString()).GetComponent<RectTransform>();
			Vector3 nowVector = new Vector3(myPieceTransform.localPosition.x, myPieceTransform.localPosition.y, myPieceTransform.localPosition.z);
			//新規要素Ⅳ　上下(-108 or +108)　左右(-108 0 +108)
			guideEffect.transform.localPosition = new Vector3(nowVector.x + (x_pos * 108), nowVector.y + (y_pos * 108), nowVector.z);
		}
		
		/// <summary>
		/// パーツ漢字決定までの探索ガイド
		/// </summary>
		public static bool GuideSearch(int x, int y, int partsKanjiNo)
		{
			//判定用漢字の探索
			for(int k = 1; k < TetojisCore.GetUnionKanjiMax() ; k++)
			{
				//要素が合ってるもの
				if(KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 0] == KanjiFormation.PartsKanji_UniCode[partsKanjiNo]
					|| KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 1] == KanjiFormation.PartsKanji_UniCode[partsKanjiNo]
					|| KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 2] == KanjiFormation.PartsKanji_UniCode[partsKanjiNo]
					|| KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 3] == KanjiFormation.PartsKanji_UniCode[partsKanjiNo])
				{
					//フォーメイションごとのチェック
					switch(KanjiFormation.UnionKanjiFormation[k])
					{
						// Each union kanji k owns four slots in UnionKanji_PartsUniCode, k*4 to
						// k*4+3, so k = 5 uses slots 20 to 23. The k loop starts at 1 and stops
						// before GetUnionKanjiMax(), so lower k wins when several kanji fit. The
						// switch is reached only when one slot equals the code of partsKanjiNo. A
						// FieldMap value below 999 counts as a piece and is used as an index into
						// PartsKanji_UniCode.
						case (int)KanjiFormation.FormationType.Left_Right://左右型
						if((KanjiFormation.FieldMap_OtherInfo[x, y] & (int)KanjiFormation.OtherFlag.right) != 0
							&& KanjiFormation.FieldMap[x, y] < 999)
						{	//パーツ設定箇所が右マスだった ※右マスがパーツ状態
							//左マスにピースがある かつ 左マス右マスが正解パーツ
							if(KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 0] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x, y]]
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 1] == KanjiFormation.PartsKanji_UniCode[partsKanjiNo])
							{
								// In this pairing the board piece is slot 0 and the new part is
								// slot 1. The cell at x+1 must have no info bits at all, and the
								// cell at x+1, y-1 must have at least one.
								if(KanjiFormation.FieldMap_OtherInfo[x + 1, y] == 0)//設置候補地
								{
									if(KanjiFormation.FieldMap_OtherInfo[x + 1, y - 1] != 0)//設置可能地 ※上部空間チェック
									{
										//右マスに設置
										KanjiFormation.GuidePiece = FieldMap_ID[x, y];
										GuideDisp(x, y);
										return true;
									}
								}
							}
							// In the mirror pairing the new part is slot 0 and the board piece is
							// slot 1, so the free cell must be at x-1.
							if(KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 0] == KanjiFormation.PartsKanji_UniCode[partsKanjiNo]
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 1] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x, y]])
							{
								if(KanjiFormation.FieldMap_OtherInfo[x - 1, y] == 0)//設置候補地
								{
									if(KanjiFormation.FieldMap_OtherInfo[x - 1, y - 1] != 0)//設置可能地 ※上部空間チェック
									{
										//左マスに設置
										KanjiFormation.GuidePiece = FieldMap_ID[x, y];
										// The -1 shifts the marker one cell, 108 units, to the
										// left of the board piece.
										GuideDisp(x, y, -1);
										return true;
									}
								}
							}
						}
						// Reaching here means neither pairing fitted, so the loop moves on to the
						// next union kanji.
						break;
						
						case (int)KanjiFormation.FormationType.Up_Down://上下型式
						// With the right bit set, (x, y) must be slot 0, the new part slot 1, and
						// the piece at x+1 slot 2. The cell at x+1 must also carry the down bit,
						// and the cell at x+1, y+1 must be empty.
						if((KanjiFormation.FieldMap_OtherInfo[x, y] & (int)KanjiFormation.OtherFlag.right) != 0)
						{	//右マスにボタンタイプのガイド表示
							//up=(漢字コード)right=(漢字コード)down=(漢字コード)
							if(KanjiFormation.FieldMap[x, y] < 999
								&& KanjiFormation.FieldMap[x + 1, y] < 999
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 0] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x, y]]
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 1] == KanjiFormation.PartsKanji_UniCode[partsKanjiNo]
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 2] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x + 1, y]]
								&& (KanjiFormation.FieldMap_OtherInfo[x + 1, y] & (int)KanjiFormation.OtherFlag.down) != 0
								&& KanjiFormation.FieldMap_OtherInfo[x + 1, y + 1] == 0)
							{	//パーツが合致 ※正解パーツ込み
								//右マスが下　かつ　右マスの下が空
								//現在地化左マス　かつ　左マスが正解パーツ
								KanjiFormation.GuidePiece = FieldMap_ID[x, y];
								GuideDisp(x, y);
								return true;
							}
						}
						else if((KanjiFormation.FieldMap_OtherInfo[x, y] & (int)KanjiFormation.OtherFlag.down) != 0//上下場合左右場合を含める。
							&& KanjiFormation.FieldMap[x, y] < 999
							&& KanjiFormation.FieldMap[x, y + 1] < 999
							&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 0] == KanjiFormation.PartsKanji_UniCode[partsKanjiNo]
							&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 1] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x, y + 1]]
							&& (KanjiFormation.FieldMap_OtherInfo[x, y + 1] & (int)KanjiFormation.OtherFlag.down) != 0
							&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 2] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x, y]]
							&& KanjiFormation.FieldMap_OtherInfo[x - 1, y] == 0)
						{//パーツが合致（正解パーツ込み）し、かつ、左マスの左に空が有る
							//up=(漢字コード) right**down=(漢字コード) left=(漢字コード)
							//下マスに移動　かつ　下マスの左が空
							//現在地点初クスが正解パーツ　かつ　左マスが下　かつ　左マスの左マスが下
							//左マスにガイド表示
							KanjiFormation.GuidePiece = FieldMap_ID[x, y];
							// This layout is tried only when (x, y) lacks the right bit. Here (x,
							// y) has the down bit and is slot 2, the piece at y+1 is slot 1 with
							// the down bit, the new part is slot 0, and x-1 must be empty.
							GuideDisp(x, y, -1);
							return true;
						}
						break;
						
						case (int)KanjiFormation.FormationType.Up_Left_DownLeft://左上下型
						// With the right bit set, (x, y) is slot 2, the piece at x-1 is slot 1
						// with the down bit, the new part is slot 0, and the cell at x-1, y+1 must
						// be empty.
						if((KanjiFormation.FieldMap_OtherInfo[x, y] & (int)KanjiFormation.OtherFlag.right) != 0)
						{
							if(KanjiFormation.FieldMap[x, y] < 999
								&& KanjiFormation.FieldMap[x - 1, y] < 999
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 2] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x, y]]
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 0] == KanjiFormation.PartsKanji_UniCode[partsKanjiNo]
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 1] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x - 1, y]]
								&& (KanjiFormation.FieldMap_OtherInfo[x - 1, y] & (int)KanjiFormation.OtherFlag.down) != 0
								&& KanjiFormation.FieldMap_OtherInfo[x - 1, y + 1] == 0)
							{//現在地が右マス　かつ　右マスが下(パネル有り)
								//かつ右マスが下のpiece　かつ正解パーツ　かつ左マスが下　かつ左マスの下が空
								//左マスにガイド表示
								KanjiFormation.GuidePiece = FieldMap_ID[x -  1, y];
								// In this case GuidePiece and the marker both use the x-1 cell,
								// not the tested one.
								GuideDisp(x - 1, y);
								return true;
							}
						}
						else if((KanjiFormation.FieldMap_OtherInfo[x, y] & (int)KanjiFormation.OtherFlag.down) != 0
							&& KanjiFormation.FieldMap[x, y] < 999
							&& KanjiFormation.FieldMap[x, y + 1] < 999
							&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 2] == KanjiFormation.PartsKanji_UniCode[partsKanjiNo]
							&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 0] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x, y + 1]]
							&& (KanjiFormation.FieldMap_OtherInfo[x, y + 1] & (int)KanjiFormation.OtherFlag.down) != 0
							&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 1] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x, y]]
							&& KanjiFormation.FieldMap_OtherInfo[x + 1, y] == 0)
						{//現在地が左下(パネル有)　かつ　左下パーツが項目のパーツと一致
							//かつ左下が下のパネル　かつ　正解パーツ　かつ初クスが左下
							//かつ右下が空　※2020.01.02の仕様で右横に空があるか判定をつける。
							//右マスにガイド表示
							KanjiFormation.GuidePiece = FieldMap_ID[x, y];
							// This layout applies when (x, y) has the down bit instead. Here (x,
							// y) is slot 1, the piece at y+1 is slot 0 with the down bit, the new
							// part is slot 2, and x+1 must be empty.
							GuideDisp(x, y);
							return true;
						}
						break;
						
						case (int)KanjiFormation.FormationType.UpLeft_Wrap://左上囲み型
						// Needs the up bit on a cell holding slot 1, with the new part as slot 0.
						// The cells at (x, y+1) and (x+1, y+1) must both be empty.
						if((KanjiFormation.FieldMap_OtherInfo[x, y] & (int)KanjiFormation.OtherFlag.up) != 0
							&& KanjiFormation.FieldMap[x, y] < 999
							&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 1] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x, y]]
							&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 0] == KanjiFormation.PartsKanji_UniCode[partsKanjiNo]
							&& KanjiFormation.FieldMap_OtherInfo[x, y + 1] == 0
							&& KanjiFormation.FieldMap_OtherInfo[x + 1, y + 1] == 0)
						{//正解パーツ　かつ　下と右下が空
							KanjiFormation.GuidePiece = FieldMap_ID[x, y];
							GuideDisp(x, y);
							return true;
						}
						break;
						
						case (int)KanjiFormation.FormationType.Up_Down_Left://左上下三つ
						// The 1 < y test keeps every y-1 index below at row 1 or higher.
						if((KanjiFormation.FieldMap_OtherInfo[x, y] & (int)KanjiFormation.OtherFlag.down) != 0
							&& 1 < y)
						{
							// The else branch belongs to this if, so it is tried whenever any of
							// these four tests fails. A failure of the inner test ends the case
							// with no guide.
							if((KanjiFormation.FieldMap_OtherInfo[x, y - 1] & (int)KanjiFormation.OtherFlag.space) != 0
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 1] == KanjiFormation.PartsKanji_UniCode[partsKanjiNo]
								&& KanjiFormation.FieldMap[x, y - 1] < 999
								&& KanjiFormation.FieldMap[x, y] < 999)
							{
								// Here (x, y) is slot 0, (x, y-1) is slot 2 with the up bit, the
								// new part is slot 1, and x+1 must be empty.
								if(KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 2] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x, y - 1]]
									&& (KanjiFormation.FieldMap_OtherInfo[x, y - 1] & (int)KanjiFormation.OtherFlag.up) != 0
									&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 0] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x, y]]
									&& KanjiFormation.FieldMap_OtherInfo[x + 1, y] == 0)
								{//正解パーツ　かつ　右が空
									//上にガイド表示
									KanjiFormation.GuidePiece = FieldMap_ID[x, y];
									GuideDisp(x, y, 0, -1);
									return true;
								}
							}
							else if(KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 0] == KanjiFormation.PartsKanji_UniCode[partsKanjiNo]
								&& KanjiFormation.FieldMap[x - 1, y - 1] < 999
								&& KanjiFormation.FieldMap[x, y] < 999
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 2] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x - 1, y - 1]]
								&& (KanjiFormation.FieldMap_OtherInfo[x, y - 1] & (int)KanjiFormation.OtherFlag.up) != 0
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 1] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x, y]]
								&& KanjiFormation.FieldMap_OtherInfo[x - 1, y] == 0)
							{//正解パーツ　かつ　左が空
								//左上にガイド表示
								KanjiFormation.GuidePiece = FieldMap_ID[x, y];
								// In the fallback, the new part is slot 0, the piece at (x-1, y-1)
								// is slot 2, and (x, y) is slot 1. The cell at (x, y-1) needs the
								// up bit and x-1 must be empty, so the marker shifts by (-1, -1).
								GuideDisp(x, y, -1, -1);
								return true;
							}
						}
						break;
						
						case (int)KanjiFormation.FormationType.Up_Right_DownRight://右上下型
						// The two if blocks in this case are independent. When this down-bit
						// layout fails, the up-bit layout below is still checked for the same
						// cell.
						if((KanjiFormation.FieldMap_OtherInfo[x, y] & (int)KanjiFormation.OtherFlag.down) != 0)
						{
							// Here the new part is slot 0, (x, y) is slot 1, and (x+1, y) is slot
							// 2 with the down bit. The cell at x+1 must not equal
							// Define.FIELD_WALL, and both cells at y+1 must be empty.
							if(KanjiFormation.FieldMap[x + 1, y] != Define.FIELD_WALL
								&& KanjiFormation.FieldMap[x, y] < 999
								&& KanjiFormation.FieldMap[x + 1, y] < 999
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 0] == KanjiFormation.PartsKanji_UniCode[partsKanjiNo]
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 1] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x, y]]
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 2] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x + 1, y]]
								&& (KanjiFormation.FieldMap_OtherInfo[x + 1, y] & (int)KanjiFormation.OtherFlag.down) != 0
								&& KanjiFormation.FieldMap_OtherInfo[x, y + 1] == 0
								&& KanjiFormation.FieldMap_OtherInfo[x + 1, y + 1] == 0)
							{//正解パーツ　かつ　下と右下が空
								KanjiFormation.GuidePiece = FieldMap_ID[x, y];
								GuideDisp(x, y);
								return true;
							}
						}
						if((KanjiFormation.FieldMap_OtherInfo[x, y] & (int)KanjiFormation.OtherFlag.up) != 0
							&& KanjiFormation.FieldMap[x, y] < 999)
						{//右下にパネルが有り
							// For an up-bit cell holding slot 0, the first choice is a piece at
							// (x+1, y-1) as slot 2 with the down bit, the new part as slot 1, and
							// (x, y-1) empty.
							if(KanjiFormation.FieldMap[x + 1, y - 1] < 999
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 1] == KanjiFormation.PartsKanji_UniCode[partsKanjiNo]
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 0] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x, y]]
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 2] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x + 1, y - 1]]
								&& (KanjiFormation.FieldMap_OtherInfo[x + 1, y - 1] & (int)KanjiFormation.OtherFlag.down) != 0
								&& KanjiFormation.FieldMap_OtherInfo[x, y - 1] == 0)
							{
								//右上にパネル有り　かつ　正解パーツ　かつ　右下が右　かつ　右上が空
								//上にガイド表示
								KanjiFormation.GuidePiece = FieldMap_ID[x, y];
								GuideDisp(x, y, 0, -1);
								return true;
							}
							else if(KanjiFormation.FieldMap[x, y - 1] < 999
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 2] == KanjiFormation.PartsKanji_UniCode[partsKanjiNo]
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 0] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x, y]]
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 1] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x, y - 1]]
								&& (KanjiFormation.FieldMap_OtherInfo[x, y - 1] & (int)KanjiFormation.OtherFlag.down) != 0
								&& KanjiFormation.FieldMap_OtherInfo[x + 1, y - 1] == 0)
							{
								//上にパネルが有り　かつ　正解パーツ　かつ　上が右
								//かつ右上が空
								//上にガイド表示
								KanjiFormation.GuidePiece = FieldMap_ID[x, y];
								// The other choice is a piece at (x, y-1) as slot 1 with the down
								// bit, the new part as slot 2, and (x+1, y-1) empty.
								GuideDisp(x, y, 0, -1);
								return true;
							}
						}
						break;
						
						case (int)KanjiFormation.FormationType.Up_RightDown_LeftDown://下３つ
						// Only this case also requires FieldMap values above 0, so a value of 0
						// never counts as a piece here. All four slots must match: three from the
						// board and one from the new part.
						if((KanjiFormation.FieldMap_OtherInfo[x, y] & (int)KanjiFormation.OtherFlag.down) != 0
							&& 1 < y
							&& KanjiFormation.FieldMap[x, y] < 999
							&& 0 < KanjiFormation.FieldMap[x, y]
							&& KanjiFormation.FieldMap[x, y - 1] < 999)
						{//ボタンタイプ
							Debug.Log("■■■FieldMap[x - 1, y - 1]:" + KanjiFormation.FieldMap[x - 1, y - 1]);
							Debug.Log("■■■FieldMap[x, y - 1]:" + KanjiFormation.FieldMap[x, y - 1]);
							// Left layout: (x, y) is slot 1, (x-1, y-1) is slot 2, and (x, y-1) is
							// slot 3, with both y-1 pieces carrying the down bit. The new part is
							// slot 0 and x-1 must be empty.
							if(KanjiFormation.FieldMap[x - 1, y - 1] < 999
								&& 0 < KanjiFormation.FieldMap[x - 1, y - 1]
								&& 0 < KanjiFormation.FieldMap[x, y - 1]
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 0] == KanjiFormation.PartsKanji_UniCode[partsKanjiNo]
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 1] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x, y]]
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 2] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x - 1, y - 1]]
								&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 3] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x, y - 1]]
								&& (KanjiFormation.FieldMap_OtherInfo[x - 1, y - 1] & (int)KanjiFormation.OtherFlag.down) != 0
								&& (KanjiFormation.FieldMap_OtherInfo[x, y - 1] & (int)KanjiFormation.OtherFlag.down) != 0
								&& KanjiFormation.FieldMap_OtherInfo[x - 1, y] == 0)
							{//正解パーツ
								//左上右上にパネル
								//下段左右が右マスで
								//左が空
								//左にガイド表示
								KanjiFormation.GuidePiece = FieldMap_ID[x, y];
								GuideDisp(x, y, -1, -1);
								return true;
							}
							else if(KanjiFormation.FieldMap[x + 1, y - 1] < 999)
							{
								Debug.Log("■■■■x,y:" + x + "," + y);
								// Right layout: (x, y) is slot 0, (x, y-1) is slot 2, and (x+1,
								// y-1) is slot 3, both with the down bit. The new part is slot 1
								// and x+1 must be empty.
								if(0 < KanjiFormation.FieldMap[x, y - 1]
									&& 0 < KanjiFormation.FieldMap[x + 1, y - 1]
									&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 1] == KanjiFormation.PartsKanji_UniCode[partsKanjiNo]
									&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 0] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x, y]]
									&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 2] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x, y - 1]]
									&& KanjiFormation.UnionKanji_PartsUniCode[k * 4 + 3] == KanjiFormation.PartsKanji_UniCode[KanjiFormation.FieldMap[x + 1, y - 1]]
									&& (KanjiFormation.FieldMap_OtherInfo[x, y - 1] & (int)KanjiFormation.OtherFlag.down) != 0
									&& (KanjiFormation.FieldMap_OtherInfo[x + 1, y - 1] & (int)KanjiFormation.OtherFlag.down) != 0
									&& KanjiFormation.FieldMap_OtherInfo[x + 1, y] == 0)
								{//正解パーツ
									//下段に左右パネル
									//左上右上が右
									//右が空
									//右上にガイド表示
									KanjiFormation.GuidePiece = FieldMap_ID[x, y];
									GuideDisp(x, y, 0, -1);
									return true;
								}
							}
						}
						break;
					}
				}
			}
			// No union kanji and layout fitted this cell, so Search moves on to the next cell.
			return false;
		}
	}
}
