/*
 * Keeps the shared play field grids in step as pieces are placed, matched into kanji, removed and
 * dropped. FieldMap holds part numbers, FieldMap_ID holds piece IDs, and FieldMap_OtherInfo holds
 * size, anchor and search flags. Init loads the kanji tables from two CSV resources and saved
 * player data, and FieldInit resets the grids inside a wall border. Update writes a placed piece
 * into the grids, and Kanji_Search then checks its anchor cell for a finished kanji or a neighbour
 * pattern to pass to the KanjiFormation_* checks. PieceRemove clears finished kanji, queues them
 * for RemoveKanji's explosions and spreads to touching finished kanji; RemoveKanji then sets
 * DownFlg so PieceDown drops pieces one row at a time, searching again after each drop.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Timers;
using TetojisCore = Common.TetojisCore;

namespace FieldCommon
{
	/// <summary>
	/// Every member is static. Coordinates are [x, y] with y growing upward, so y - 1 is the cell
	/// below, as PieceDown's drop test shows.
	/// </summary>
	public class FieldUpdate: KanjiFormation {

//==================================================================================
// 初期化
//==================================================================================


		public static void FieldInit(){

			// Empties the removal queue and DownObj so nothing left from an earlier round is
			// exploded or moved after the reset.
			RemovePieceInfo.Clear ();
			RemovePiecePos.Clear ();
			RemoveObj.Clear ();
			DownObj.Clear ();

		
			// Every cell of all three grids is zeroed first, so an empty cell reads 0 in each
			// grid, which is what PieceDown's "< 1" tests rely on.
			for (int i = 0; i < Common.Define.FIELD_WIDTH; i++) {
				for (int v = 0; v < Common.Define.FIELD_HEIGHT; v++) {
					FieldMap [i, v] = 0;
                    FieldMap_ID[i, v] = 0;
                    FieldMap_OtherInfo[i, v] = 0;
					// The border test uses fixed indices, so column 0, column 9, row 0 and row 15
					// become walls in all three grids, framing the playable columns 1 to 8 that
					// PieceDown scans.
					if((i == 0) || (v == 0) || (i == 9) || (v == 15)){
						FieldMap[i ,v] = Common.Define.FIELD_WALL;
                        FieldMap_ID[i, v] = Common.Define.FIELD_WALL;
                        FieldMap_OtherInfo[i, v] = Common.Define.FIELD_WALL;
                    }
				}	
			}	
				
            // Clears the string of newly found kanji that Kanji_Search appends to.
            TetojisCore.NewSuccessKanji = string.Empty;
		}

		/// <summary>
		/// Rebuilds all kanji lookup tables from scratch and reloads saved progress. Each list gets
		/// a dummy entry at index 0, so a table index equals the kanji number used on the field and
		/// 0 means none.
		/// </summary>
		public static void Init(){

			PartsKanji.Clear();
			PartsKanji_UniCode.Clear ();
			UnionKanji.Clear();
			UnionKanji_UniCode.Clear ();
			UnionKanji_PartsUniCode.Clear ();
			Kanji_Busyu.Clear ();
			Kanji_Kakusuu.Clear ();
			Kanji_On.Clear ();
			Kanji_Kun.Clear ();
			UnionKanjiFormation.Clear ();
			RemovePieceInfo.Clear ();
			RemovePiecePos.Clear ();
			RemoveObj.Clear ();
			DownObj.Clear ();

			//KanjiのNO[0]はダミー

			CSVReader Parts = new CSVReader ("//");
			Parts.Load ("KanjiData/Kanji_PartsData");
			// The stored maximum counts the dummy row: a file of 40 rows gives 41.
			TetojisCore.SetPartsKanjiMax (Parts.MaxLine + 1);

			PartsKanji_UniCode.Add (0);
			PartsKanji.Add ("null");

			// Kanji_Busyu, Kanji_Kakusuu, Kanji_On and Kanji_Kun are shared by parts and union
			// kanji. This dummy and the parts rows come first, then a second dummy and the union
			// rows, so with 3 parts rows union kanji k sits at index 3 + 1 + k.
			Kanji_Busyu.Add (string.Empty);
			Kanji_Kakusuu.Add (0);
			Kanji_On.Add (string.Empty);
			Kanji_Kun.Add (string.Empty);

			// Columns 0 to 5 of each parts row give the text, the code and then the four
			// attributes appended to the shared lists.
			for (int i = 0; i < Parts.MaxLine; i++) {
				PartsKanji.Add (Parts.GetString (i, 0));
				PartsKanji_UniCode.Add (Parts.GetInt (i, 1));
				Kanji_Busyu.Add (Parts.GetString (i, 2));
				Kanji_Kakusuu.Add (Parts.GetInt (i, 3));
				Kanji_On.Add (Parts.GetString (i, 4));
				Kanji_Kun.Add (Parts.GetString (i, 5));
			}

			CSVReader Union = new CSVReader ("//");
			Union.Load ("KanjiData/Kanji_UnionData");
			// As with parts, the maximum counts the dummy, so 40 union rows give 41 and
			// Kanji_Search loops i from 1 to 40.
			TetojisCore.SetUnionKanjiMax (Union.MaxLine + 1);

			UnionKanji_UniCode.Add (0);
			UnionKanji.Add ("null");
			// Formation 999 fills the dummy slot; the formation loops in Kanji_Search start at 1
			// and never read it.
			UnionKanjiFormation.Add (999);
			// Four part codes are stored per union kanji, so the parts of kanji k sit at 4k to 4k
			// + 3; these four zeros fill slot 0.
			UnionKanji_PartsUniCode.Add (0);
			UnionKanji_PartsUniCode.Add (0);
			UnionKanji_PartsUniCode.Add (0);
			UnionKanji_PartsUniCode.Add (0);

			Kanji_Busyu.Add (string.Empty);
			Kanji_Kakusuu.Add (0);
			Kanji_On.Add (string.Empty);
			Kanji_Kun.Add (string.Empty);

			for (int i = 0; i < Union.MaxLine; i++) {
				UnionKanji.Add (Union.GetString (i, 0));
				UnionKanji_UniCode.Add (Union.GetInt (i, 1));
				UnionKanjiFormation.Add (Union.GetInt (i, 2));
				// Columns 7 to 10 hold the four part codes; columns 3 to 6 are not read here.
				for (int v = 0; v < 4; v++) {
					UnionKanji_PartsUniCode.Add (Union.GetInt (i, (7 + v)));
				}
				Kanji_Busyu.Add (Union.GetString (i, 11));
				Kanji_Kakusuu.Add (Union.GetInt (i, 12));
				Kanji_On.Add (Union.GetString (i, 13));
				Kanji_Kun.Add (Union.GetString (i, 14));
			}

			// PlayerPrefs returns an empty string or 0 for a key that was never saved, so a first
			// run starts with empty decks, an empty dictionary and zero experience.
			TetojisCore.CanUseKanji = PlayerPrefs.GetString ("CanUseKanji");
			TetojisCore.Deck[0] = PlayerPrefs.GetString ("Deck1");
			TetojisCore.Deck[1] = PlayerPrefs.GetString ("Deck2");
			TetojisCore.Deck[2] = PlayerPrefs.GetString ("Deck3");
			TetojisCore.DeckNo = 0;
			TetojisCore.NewSuccessKanji = string.Empty;
            TetojisCore.DicKanji = string.Empty;
			TetojisCore.DicKanji = PlayerPrefs.GetString ("KanjiDic");
			TetojisCore.NowEXP = PlayerPrefs.GetInt ("NowEXP");
			TetojisCore.StageTutorialNo = 0;

		}
//==================================================================================
// フィールドを更新
//==================================================================================
		public static void Update(int id, int x,int y){

			// (x, y) is the anchor, the bottom-left cell of the piece. It alone carries DOWN, so
			// PieceDown and Kanji_Search treat that one cell as the whole piece.
			FieldMap[x,y] = TetojisCore.KanjiPartsNo; // 配置したパーツの情報を記録する
            FieldMap_ID[x, y] = id;
            FieldMap_OtherInfo[x, y] = (int)POS_INFO.DOWN | (int)POS_INFO.QUARTER;

            // Size 0 is 2x2, size 1 is 1 wide by 2 tall, and size 2 is 2 wide by 1 tall; any other
            // size leaves a single cell tagged DOWN | QUARTER. Extra cells take the part number
            // and ID, but only a size flag plus a direction pointing back to the anchor.
            switch (TetojisCore.KanjiPartsSize){ //配置したパーツののサイズを判定して配置する座標を減らす
				case 0:
					FieldMap [x + 1, y] = TetojisCore.KanjiPartsNo;
					FieldMap [x, y + 1] = TetojisCore.KanjiPartsNo;
					FieldMap [x + 1, y + 1] = TetojisCore.KanjiPartsNo;
                    FieldMap_ID[x + 1, y] = id;
                    FieldMap_ID[x, y + 1] = id;
                    FieldMap_ID[x + 1, y + 1] = id;
                    FieldMap_OtherInfo[x + 1, y] = (int)POS_INFO.MAX | (int)POS_INFO.Left;
                    FieldMap_OtherInfo[x, y + 1] = (int)POS_INFO.MAX | (int)POS_INFO.Up;
                    FieldMap_OtherInfo[x + 1, y + 1] = (int)POS_INFO.MAX | (int)POS_INFO.Up_Left;
                    // The anchor swaps QUARTER for MAX and ends as DOWN | MAX. Kanji_Search
                    // compares neighbour anchor values like this exactly.
                    FieldMap_OtherInfo[x, y] &= ~(int)POS_INFO.QUARTER;
                    FieldMap_OtherInfo[x, y] |= (int)POS_INFO.MAX;
                    break;
				case 1:
					FieldMap [x, y + 1] = TetojisCore.KanjiPartsNo;
                    FieldMap_ID[x, y + 1] = id;
                    FieldMap_OtherInfo[x, y + 1] = (int)POS_INFO.HALF_HEIGHT | (int)POS_INFO.Up;
                    FieldMap_OtherInfo[x, y] &= ~(int)POS_INFO.QUARTER;
                    FieldMap_OtherInfo[x, y] |= (int)POS_INFO.HALF_HEIGHT;
                    break;
				case 2:
					FieldMap [x + 1, y] = TetojisCore.KanjiPartsNo;
                    FieldMap_ID[x + 1, y] = id;
                    FieldMap_OtherInfo[x + 1, y] = (int)POS_INFO.HALF_WIDTH | (int)POS_INFO.Left;
                    FieldMap_OtherInfo[x, y] &= ~(int)POS_INFO.QUARTER;
                    FieldMap_OtherInfo[x, y] |= (int)POS_INFO.HALF_WIDTH;
                    break;
				}
        }

        /// <summary>
        /// Called with the anchor of a piece that was just placed or dropped. A MAX anchor is a
        /// finished kanji. For halves and quarters, it matches neighbouring anchors against fixed
        /// shapes and, for each union kanji of the matching formation type, asks a KanjiFormation_*
        /// check, stopping at the first that returns true.
        /// </summary>
        public static void Kanji_Search(int kanjiPartsNo, int x, int y)
        {
            

            if ((FieldMap_OtherInfo[x, y] & (int)POS_INFO.MAX) != 0) // 漢字パーツMAXなら漢字完成
            {
                // Tints the piece's PieceImage child pale red. If no object named "Piece" plus the
                // cell's ID exists, Find returns null and the .transform access throws.
                GameObject imagepiece = GameObject.Find("Piece" + FieldMap_ID[x, y].ToString()).transform.Find("PieceImage").gameObject;
                imagepiece.GetComponent<Image>().color = new Color(1.0f, 200 / 255.0f, 200 / 255.0f);



                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("kanji_ok", 0f);

                bool success = false;

                // SuccessKanji works as a set, so a kanji already in it is not added a second
                // time.
                for (int i = 0; i < TetojisCore.SuccessKanji.Count; i++)
                {
                    if (TetojisCore.SuccessKanji[i] == PartsKanji[FieldMap[x, y]])
                    {
                        success = true;
                    }
                }

                if (!success)
                {
                    int count = 0;

                    TetojisCore.SuccessKanji.Add(PartsKanji[FieldMap[x, y]]);

                    // Linear scan of DicKanji for the kanji's first character. The count reaches
                    // DicKanji.Length only when the character is absent: with DicKanji "AB" and
                    // kanji "C", count ends at 2 and "C" is appended. An empty DicKanji also
                    // appends.
                    for (int i = 0; i < TetojisCore.DicKanji.Length; i++)
                    {
                        if (TetojisCore.DicKanji[i] == PartsKanji[FieldMap[x, y]][0])
                        {
                            break;
                        }
                        count++;
                    }

                    if (count == TetojisCore.DicKanji.Length)
                    {
                        TetojisCore.NewSuccessKanji += PartsKanji[FieldMap[x, y]][0];
                    }
                }

                // CHK_SEARCHED on all four cells marks a finished kanji. PieceDown then moves it
                // as a 2-wide block, and PieceRemove(int) removes only pieces whose found cell has
                // this flag.
                FieldMap_OtherInfo[x, y] |= (int)CHECK_INFO.CHK_SEARCHED;
                FieldMap_OtherInfo[x, y + 1] |= (int)CHECK_INFO.CHK_SEARCHED;
                FieldMap_OtherInfo[x + 1, y + 1] |= (int)CHECK_INFO.CHK_SEARCHED;
                FieldMap_OtherInfo[x + 1, y] |= (int)CHECK_INFO.CHK_SEARCHED;
                return;



            }
            else if ((FieldMap_OtherInfo[x, y] & (int)POS_INFO.HALF_HEIGHT) != 0) //漢字パーツ縦ハーフが複数形できるか探索
            {
                // Neighbour anchors are compared by exact value, so the left neighbour counts only
                // as a bare vertical half or as two stacked bare quarters. Any extra flag, such as
                // CHK_SEARCHED, keeps it out.
                if (FieldMap_OtherInfo[x - 1, y] == ((int)POS_INFO.DOWN | (int)POS_INFO.HALF_HEIGHT) || (FieldMap_OtherInfo[x - 1, y] == ((int)POS_INFO.DOWN | (int)POS_INFO.QUARTER) && FieldMap_OtherInfo[x - 1, y + 1] == ((int)POS_INFO.DOWN | (int)POS_INFO.QUARTER)))
                {
                    // Index 0 is the dummy union kanji, so the scan starts at 1.
                    for (int i = 1; i < TetojisCore.GetUnionKanjiMax(); i++)
                    {
                        if (FieldMap_OtherInfo[x - 1, y] == ((int)POS_INFO.DOWN | (int)POS_INFO.HALF_HEIGHT))
                        {
                            if (UnionKanjiFormation[i] == (int)FormationType.Left_Right)
                            {
                                // The third argument is 1 when the partner half is at x - 1 and 0
                                // when it is at x + 1, as the two calls show.
                                if (KanjiFormation_1(kanjiPartsNo, i, 1, (x - 1), x, y)){return;}
                            }
                        }
                        else if (UnionKanjiFormation[i] == (int)FormationType.Up_Left_DownLeft)
                        {
                            // Two stacked quarters on the left are tried as Up_Left_DownLeft; the
                            // same pair on the right is tried as Up_Down further down.
                            if (KanjiFormation_3_2(kanjiPartsNo,i, x, y)){return;}
                        }
                    }
                }
                // Reached only if no left-hand match returned.
                if (FieldMap_OtherInfo[x + 1, y] == ((int)POS_INFO.DOWN | (int)POS_INFO.HALF_HEIGHT) || (FieldMap_OtherInfo[x + 1, y] == ((int)POS_INFO.DOWN | (int)POS_INFO.QUARTER) && FieldMap_OtherInfo[x + 1, y + 1] == ((int)POS_INFO.DOWN | (int)POS_INFO.QUARTER)))
                {
                    for (int i = 1; i < TetojisCore.GetUnionKanjiMax(); i++)
                    {
                        if (FieldMap_OtherInfo[x + 1, y] == ((int)POS_INFO.DOWN | (int)POS_INFO.HALF_HEIGHT))
                        {
                            if (UnionKanjiFormation[i] == (int)FormationType.Left_Right)
                            {
                                if (KanjiFormation_1(kanjiPartsNo, i, 0,(x + 1) , x, y)) {return;}
                            }
                        }
                        else if (UnionKanjiFormation[i] == (int)FormationType.Up_Down)
                        {
                            if (KanjiFormation_2_0(kanjiPartsNo,i, x, y)){return;}
                        }
                    }
                }
            }
            else if ((FieldMap_OtherInfo[x, y] & (int)POS_INFO.HALF_WIDTH) != 0) //漢字パーツ横ハーフが複数形できるか探索
            {
                // Only rows 1 to 11 are searched, so y - 1 is at least row 0 and y + 1 at most row
                // 12.
                if (12 > y && 0 < y)
                {
                    if ((FieldMap_OtherInfo[x, y + 1] == ((int)POS_INFO.DOWN | (int)POS_INFO.HALF_WIDTH)) || (FieldMap_OtherInfo[x, y + 1] == ((int)POS_INFO.DOWN | ( int)POS_INFO.QUARTER)
                        && FieldMap_OtherInfo[x + 1, y + 1] == ((int)POS_INFO.DOWN | (int)POS_INFO.QUARTER)))
                    {
                        for (int i = 1; i < TetojisCore.GetUnionKanjiMax(); i++)
                        {
                            if (FieldMap_OtherInfo[x, y + 1] == ((int)POS_INFO.DOWN | (int)POS_INFO.HALF_WIDTH))
                            {
                                if (UnionKanjiFormation[i] == (int)FormationType.UpLeft_Wrap)
                                {
                                    if (KanjiFormation_4(kanjiPartsNo, i, 1, (y + 1), x, y)) { return; }
                                }
                            }
                        }
                    }
                    // Below the piece, a bare horizontal half leads to UpLeft_Wrap with 0, and a
                    // pair of side-by-side bare quarters leads to Up_Right_DownRight.
                    if ((FieldMap_OtherInfo[x, y - 1] == ((int)POS_INFO.DOWN | (int)POS_INFO.HALF_WIDTH)) || (FieldMap_OtherInfo[x, y - 1] == ((int)POS_INFO.DOWN | (int)POS_INFO.QUARTER)
                        && FieldMap_OtherInfo[x + 1, y - 1] == ((int)POS_INFO.DOWN | (int)POS_INFO.QUARTER)))
                    {
                        for (int i = 1; i < TetojisCore.GetUnionKanjiMax(); i++)
                        {
                            if (FieldMap_OtherInfo[x, y - 1] == ((int)POS_INFO.DOWN | (int)POS_INFO.HALF_WIDTH))
                            {
                                if (UnionKanjiFormation[i] == (int)FormationType.UpLeft_Wrap)
                                {
                                    if (KanjiFormation_4(kanjiPartsNo, i, 0,(y - 1) ,x, y)) { return; }
                                }
                            }
                            else if (UnionKanjiFormation[i] == (int)FormationType.Up_Right_DownRight)
                            {
                                if (KanjiFormation_6(kanjiPartsNo, i, x, y)){return;}
                            }
                        }
                    }
                }
            }

            else if ((FieldMap_OtherInfo[x, y] & (int)POS_INFO.QUARTER) != 0) //漢字パーツ1/4が複数形できるか探索
            {
                // Each pattern below names the exact neighbour anchors needed around a single
                // cell, and the patterns are tried in this order; the first KanjiFormation_* call
                // that succeeds ends the whole search.
                if (12 > y && 0 < y)
                {
                    if (FieldMap_OtherInfo[x - 1, y - 1] == ((int)POS_INFO.DOWN | (int)POS_INFO.HALF_HEIGHT) && FieldMap_OtherInfo[x, y - 1] == ((int)POS_INFO.DOWN | (int)POS_INFO.QUARTER)) // ー
                    {
                        for (int i = 1; i < TetojisCore.GetUnionKanjiMax(); i++)
                        {
                            if (UnionKanjiFormation[i] == (int)FormationType.Up_Down)
                            {
                                if (KanjiFormation_2_1(kanjiPartsNo, i, x, y)) { return; }
                            }
                        }
                    }
                    if (FieldMap_OtherInfo[x + 1, y] == ((int)POS_INFO.DOWN | (int)POS_INFO.QUARTER) && FieldMap_OtherInfo[x, y + 1] == ((int)POS_INFO.DOWN | (int)POS_INFO.HALF_WIDTH)) // ┘
                    {
                        for (int i = 1; i < TetojisCore.GetUnionKanjiMax(); i++)
                        {
                            if (UnionKanjiFormation[i] == (int)FormationType.Up_Right_DownRight)
                            {
                                if (KanjiFormation_6_1(kanjiPartsNo, i, x, y)) { return; }
                            }
                        }
                    }
                    if (FieldMap_OtherInfo[x - 1, y] == ((int)POS_INFO.DOWN | (int)POS_INFO.QUARTER) && FieldMap_OtherInfo[x - 1, y+1] == ((int)POS_INFO.DOWN | (int)POS_INFO.HALF_WIDTH)) // └
                    {
                        for (int i = 1; i < TetojisCore.GetUnionKanjiMax(); i++)
                        {
                            if (UnionKanjiFormation[i] == (int)FormationType.Up_Right_DownRight)
                            {
                                if (KanjiFormation_6_2(kanjiPartsNo, i, x, y)) { return; }
                            }
                        }
                    }
                    if (FieldMap_OtherInfo[x - 1, y] == ((int)POS_INFO.DOWN | (int)POS_INFO.QUARTER) && FieldMap_OtherInfo[x - 1, y - 1] == ((int)POS_INFO.DOWN | (int)POS_INFO.HALF_WIDTH)) // ┐
                    {
                        for (int i = 1; i < TetojisCore.GetUnionKanjiMax(); i++)
                        {
                            if (UnionKanjiFormation[i] == (int)FormationType.Up_Down_Left)
                            {
                                if (KanjiFormation_5_1(kanjiPartsNo, i, x, y)) { return; }
                            }
                        }
                    }
                    if (FieldMap_OtherInfo[x + 1, y] == ((int)POS_INFO.DOWN | (int)POS_INFO.QUARTER) && FieldMap_OtherInfo[x, y - 1] == ((int)POS_INFO.DOWN | (int)POS_INFO.HALF_WIDTH)) // ┌
                    {
                        for (int i = 1; i < TetojisCore.GetUnionKanjiMax(); i++)
                        {
                            if (UnionKanjiFormation[i] == (int)FormationType.Up_Down_Left)
                            {
                                if (KanjiFormation_5_0(kanjiPartsNo, i, x, y)) { return; }
                            }
                        }
                    }
                    if (FieldMap_OtherInfo[x + 1, y - 1] == ((int)POS_INFO.DOWN | (int)POS_INFO.HALF_HEIGHT) && FieldMap_OtherInfo[x, y - 1] == ((int)POS_INFO.DOWN | (int)POS_INFO.QUARTER)) // ナナメ
                    {
                        for (int i = 1; i < TetojisCore.GetUnionKanjiMax(); i++)
                        {
                            if (UnionKanjiFormation[i] == (int)FormationType.Up_Left_DownLeft)
                            {
                                if (KanjiFormation_3_0(kanjiPartsNo, i, x, y)) { return; }
                            }
                        }
                    }
                    // This pattern and the next both need three bare quarters forming a 2x2 square
                    // with this cell. Here this cell is the top-left of the square; in the next it
                    // is the top-right.
                    if (FieldMap_OtherInfo[x + 1, y] == ((int)POS_INFO.DOWN | (int)POS_INFO.QUARTER) && FieldMap_OtherInfo[x, y - 1] == ((int)POS_INFO.DOWN | (int)POS_INFO.QUARTER) && FieldMap_OtherInfo[x + 1, y - 1] == ((int)POS_INFO.DOWN | (int)POS_INFO.QUARTER)) // 馬
                    {
                        for (int i = 1; i < TetojisCore.GetUnionKanjiMax(); i++)
                        {
                            if (UnionKanjiFormation[i] == (int)FormationType.Up_RightDown_LeftDown)
                            {
                                if (KanjiFormation_7_0(kanjiPartsNo, i, x, y)) { return; }
                            }
                        }
                    }
                    if (FieldMap_OtherInfo[x - 1, y] == ((int)POS_INFO.DOWN | (int)POS_INFO.QUARTER) && FieldMap_OtherInfo[x - 1, y - 1] == ((int)POS_INFO.DOWN | (int)POS_INFO.QUARTER) && FieldMap_OtherInfo[x, y - 1] == ((int)POS_INFO.DOWN | (int)POS_INFO.QUARTER)) // 冂
                    {
                        for (int i = 1; i < TetojisCore.GetUnionKanjiMax(); i++)
                        {
                            if (UnionKanjiFormation[i] == (int)FormationType.Up_RightDown_LeftDown)
                            {
                                if (KanjiFormation_7_1(kanjiPartsNo, i, x, y)) { return; }
                            }
                        }
                    }
                }
            }
        }

        //==================================================================================
        // 漢字パーツを落とす
        //==================================================================================



        private static void DownKanjiObj(int x, int y)
        {
            // Each call matches a one-row drop in the grid, so the object moves down 108 local
            // units per call.
            RectTransform pieceRect = GameObject.Find("Piece" + FieldMap_ID[x, y].ToString()).GetComponent<RectTransform>();
            Vector2 pos_temp = pieceRect.localPosition;
            pieceRect.transform.localPosition = new Vector2(pos_temp.x, pos_temp.y - 108);

            // The name is "Piece" plus the ID, so Substring(5) yields the ID; int.Parse throws if
            // the rest is not a number.
            string Name = pieceRect.name;
            Name = Name.Substring(5);
                
            // When the moved piece is the guided one, the guide effect is moved to the same new
            // position.
            if (KanjiFormation.GuidePiece == int.Parse(Name))
            {
                GameObject eff = GameObject.Find("GuideEffect").gameObject;
                eff.transform.localPosition  = new Vector2(pos_temp.x, pos_temp.y - 108);
            }

        }


        /// <summary>
        /// Drops pieces one row per pass while DownFlg is set. Each pass moves the first falling
        /// anchor it finds, searches it for new kanji, and then scans again from the bottom, so
        /// lower pieces settle before higher ones. When a pass finds nothing to move, input resumes
        /// and DownFlg is cleared, ending the loop.
        /// </summary>
        public static void PieceDown()
        {
            

            while (DownFlg)
            {
                int putX = 999; //パーツを移動させる配列座標
                int putY = 999;
                int flg = 0; //フラグ用

                // Rows 2 to 12 only: an anchor on row 1 already rests on the wall row, and anchors
                // above row 12 are not dropped by this loop.
                for (int y = 2; y < 13; y++) //落とせるパーツを探す y = 2 〜 12
                {
                    for (int x = 1; x < 9; x++) //落とせるパーツを探す 落下防止と左右の壁は判定しないため x = 1 〜 8
                    {



                        // Only anchors carry DOWN, so each piece is considered once, at its
                        // bottom-left cell.
                        if ((FieldMap_OtherInfo[x, y] & (int)POS_INFO.DOWN) != 0)
                        {
                            if (FieldMap[x, y - 1] < 1) // 座標下にパーツがなく，移動可能パーツならフラグをたてる
                            {
                                if ((FieldMap_OtherInfo[x, y] & (int)CHECK_INFO.CHK_SEARCHED) != 0) // 完成した漢字ならパーツ移動後に空白配列が無いか探索
                                {
                                    // A finished kanji is 2 cells wide, so it falls only if both
                                    // cells under it are empty. If the right one is filled, the
                                    // scan moves on without choosing it.
                                    if ((FieldMap_OtherInfo[x, y] & (int)POS_INFO.FORMATION_1) != 0
                                        || (FieldMap_OtherInfo[x, y] & (int)POS_INFO.FORMATION_2) != 0
                                        || (FieldMap_OtherInfo[x, y] & (int)POS_INFO.FORMATION_3) != 0
                                        || (FieldMap_OtherInfo[x, y] & (int)POS_INFO.FORMATION_4) != 0
                                        || (FieldMap_OtherInfo[x, y] & (int)POS_INFO.FORMATION_5) != 0
                                        || (FieldMap_OtherInfo[x, y] & (int)POS_INFO.FORMATION_6) != 0
                                        || (FieldMap_OtherInfo[x, y] & (int)POS_INFO.FORMATION_7) != 0
                                        || (FieldMap_OtherInfo[x, y] & (int)POS_INFO.MAX) != 0)
                                    {
                                        if (FieldMap[x + 1, y - 1] < 1)
                                        {
                                            flg = 1;
                                            putX = x;
                                            putY = y;


                                            break;
                                        }
                                    }

                                }
                                else if ((FieldMap_OtherInfo[x, y] & (int)POS_INFO.HALF_HEIGHT) != 0 || (FieldMap_OtherInfo[x, y] & (int)POS_INFO.QUARTER) != 0) //パーツ縦半分か1/4
                                {

                                    // Vertical halves and quarters are one cell wide, so only the
                                    // cell directly below has to be empty.
                                    if ((FieldMap_OtherInfo[x, y] & (int)POS_INFO.HALF_HEIGHT) != 0)
                                    {
                                        flg = 2;
                                    }
                                    else
                                    {
                                        flg = 8;
                                    }
                                    putX = x;
                                    putY = y;

                                    break;
                                }
                                else if (FieldMap[x + 1, y - 1] < 1)
                                {
                                    // Any other anchor, for example a horizontal half, needs both
                                    // cells below empty and is moved as a 2-wide, 1-tall block.
                                    flg = 4;
                                    putX = x;
                                    putY = y;

                                    break;
                                }
                            }

                        }
                    }
                    // Stops the row loop once a piece is chosen; the inner break leaves only the x
                    // loop.
                    if (putX != 999)
                    {
                        break;
                    }
                }
                if ((putX != 999) && (putY != 999)) //パーツを下げる
                {
                    // Flags 1, 2, 4 and 8 are set one at a time and tested as bits. Example: a
                    // vertical half anchored at (3, 5) with (3, 4) empty moves so that (3, 4)
                    // takes the anchor, (3, 5) takes the top cell from (3, 6), and (3, 6) is
                    // cleared.
                    if ((flg & 2) != 0) //パーツを下に移動する 縦半分
                    {
                        FieldMap_OtherInfo[putX, putY - 1] = FieldMap_OtherInfo[putX, putY];
                        FieldMap[putX, putY - 1] = FieldMap[putX, putY];
                        FieldMap_ID[putX, putY - 1] = FieldMap_ID[putX, putY];

                        FieldMap_OtherInfo[putX, putY] = FieldMap_OtherInfo[putX, putY + 1];
                        FieldMap[putX, putY] = FieldMap[putX, putY + 1];
                        FieldMap_ID[putX, putY] = FieldMap_ID[putX, putY + 1];
                        PiecePOS_Clear(putX, putY + 1);


                        // The grid is moved before the search, so Kanji_Search reads the new
                        // layout at the new anchor and a drop can complete new kanji.
                        DownKanjiObj(putX, putY - 1);//パーツオブジェクトを動かす
                        Kanji_Search(FieldMap[putX, putY - 1], putX, putY - 1);



                    }
                    else if ((flg & 8) != 0) //パーツを下に移動する 1/4
                    {
                        FieldMap_OtherInfo[putX, putY - 1] = FieldMap_OtherInfo[putX, putY];
                        FieldMap[putX, putY - 1] = FieldMap[putX, putY];
                        FieldMap_ID[putX, putY - 1] = FieldMap_ID[putX, putY];

                        PiecePOS_Clear(putX, putY);

                        DownKanjiObj(putX, putY - 1);//パーツオブジェクトを動かす
                        Kanji_Search(FieldMap[putX, putY - 1], putX, putY - 1);



                    }
                    else
                    {
                        FieldMap_OtherInfo[putX, putY - 1] = FieldMap_OtherInfo[putX, putY];
                        FieldMap[putX, putY - 1] = FieldMap[putX, putY];
                        FieldMap_ID[putX, putY - 1] = FieldMap_ID[putX, putY];

                        FieldMap_OtherInfo[putX + 1, putY - 1] = FieldMap_OtherInfo[putX + 1, putY];
                        FieldMap[putX + 1, putY - 1] = FieldMap[putX + 1, putY];
                        FieldMap_ID[putX + 1, putY - 1] = FieldMap_ID[putX + 1, putY];

                        // Finished kanji are two rows tall, so both rows shift and row putY + 1 is
                        // cleared; flag 4 pieces are one row tall, so only row putY is cleared.
                        if ((flg & 1) != 0)
                        { //テトリスパーツ分 の縦移動
                            FieldMap_OtherInfo[putX, putY] = FieldMap_OtherInfo[putX, putY + 1];
                            FieldMap[putX, putY] = FieldMap[putX, putY + 1];
                            FieldMap_ID[putX, putY] = FieldMap_ID[putX, putY + 1];

                            FieldMap_OtherInfo[putX + 1, putY] = FieldMap_OtherInfo[putX + 1, putY + 1];
                            FieldMap[putX + 1, putY] = FieldMap[putX + 1, putY + 1];
                            FieldMap_ID[putX + 1, putY] = FieldMap_ID[putX + 1, putY + 1];

                            PiecePOS_Clear(putX, putY + 1);
                            PiecePOS_Clear(putX + 1, putY + 1);

                            DownKanjiObj(putX, putY - 1);//パーツオブジェクトを動かす
                            //完成した漢字はパーツとして探索しない
                            if (FieldMap[putX, putY - 1] < 999) { Kanji_Search(FieldMap[putX, putY - 1], putX, putY - 1); }

                        }
                        else
                        {
                            PiecePOS_Clear(putX, putY);
                            PiecePOS_Clear(putX + 1, putY);

                            DownKanjiObj(putX, putY - 1);//パーツオブジェクトを動かす
                            Kanji_Search(FieldMap[putX, putY - 1], putX, putY - 1);

                        }


                    }
                }
                else
                {
                    Pauser.Resume(EffPause: true, gameoverPause: false, gameRestart: false); //入力を復帰

                    DownFlg = false;
                }

            }
        }

        /// <summary>
        /// Empties one cell in all three grids; 0 in every grid is the empty state the other
        /// methods test for.
        /// </summary>
        private static void PiecePOS_Clear(int x ,int y)
        {
            FieldMap_OtherInfo[x, y] = 0;
            FieldMap[x, y] = 0;
            FieldMap_ID[x, y] = 0;
        }


		//==================================================================================
		// 漢字パーツを消去する
		//==================================================================================
        private static void Explosion(Vector3 pos,int info)
        {
            Quaternion rotation = Quaternion.identity;
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Effect", 0f);

            // Chain goes up once per explosion and is not reset here; from the second explosion
            // on, the effect's text shows the count.
            TetojisCore.Chain++;


            Vector3 pos_adjustment = pos;

            // The prefab follows the piece size: 0 for a full kanji, 2 for a quarter and 1 for a
            // half. Smaller pieces shift the effect by 54 units, half the 108 units of a row drop,
            // toward lower x or y.
            if ((info & (int)POS_INFO.MAX) != 0 )
            {
                explosion_s = Instantiate(explosion_tmp[0], pos, rotation);
                
            }
            else if ((info & (int)POS_INFO.QUARTER) != 0)
            {
                explosion_s = Instantiate(explosion_tmp[2], pos, rotation);
                pos_adjustment.x -= 54;
                pos_adjustment.y -= 54 ;

            }
            else
            {
                explosion_s = Instantiate(explosion_tmp[1], pos, rotation);
                if ((info & (int)POS_INFO.HALF_HEIGHT) != 0)
                {
                    pos_adjustment.x -= 54;
                }
                else
                {
                    pos_adjustment.y -= 54;
                }
            }

            if (TetojisCore.Chain > 1)
            {
                (explosion_s.transform.Find("Text")).GetComponent<Text>().text = TetojisCore.Chain + "れんさ";
            }

            // The instance has no parent yet, so this sets its world position. SetParent without
            // worldPositionStays false keeps that world position under Image, and then the scale
            // is set.
            explosion_s.transform.localPosition = pos_adjustment;
            explosion_s.transform.SetParent(GameObject.Find("Image").transform);
            explosion_s.GetComponent<RectTransform>().localScale = new Vector2(3.0f, 3.0f);
        }



        /// <summary>
        /// Appends to three parallel lists, so entry h of each list describes the same piece: its
        /// world position, its object and its info flags at removal time.
        /// </summary>
        public static void RemoveKanji_Add(Vector3 pos, GameObject obj, int info)
        {

            RemovePieceInfo.Add(info);
            RemovePiecePos.Add(pos);
            RemoveObj.Add(obj);
        }


        /// <summary>
        /// Plays the h-th queued removal as an explosion and destroys its object. An h at or past
        /// the end of the queue instead empties it, resumes input and hands over to PieceDown by
        /// setting DownFlg. EffCnt is reset on every call.
        /// </summary>
        public static void RemoveKanji(int h)
        {
            TetojisCore.EffCnt = 0;

            if (h < RemoveObj.Count)
            {
                Explosion(RemovePiecePos[h], RemovePieceInfo[h]);
                Destroy(RemoveObj[h]);

            }
            else
            {
                RemoveObj.Clear();
                RemovePiecePos.Clear();
                RemovePieceInfo.Clear();
                Pauser.Resume(EffPause: true, gameoverPause: false, gameRestart: false);
                RemoveFlg = false;
                DownFlg = true;
            }



        }

        /// <summary>
        /// Removes a finished kanji by piece ID. The scan goes row by row from the bottom, left to
        /// right, so the first cell with the ID is the anchor: for a 2x2 covering (4, 3) to (5, 4),
        /// (4, 3) is reached before the other three.
        /// </summary>
        public static void PieceRemove(int id)
        {
            int x = 999;
            int y = 999;


            for (int v = 1; v < Common.Define.FIELD_HEIGHT; v++)
            {
                for (int i = 1; i < Common.Define.FIELD_WIDTH; i++)
                {


                    if (id == FieldMap_ID[i,v])
                    {
                        x = i;
                        y = v;
                        break;
                    }
                }
                if (x != 999)
                {
                    break;
                }
            }
            if ((x != 999) && (y != 999))
            {
                

                // Only finished kanji are removed; a plain part touching one is left in place.
                if ((FieldMap_OtherInfo[x,y] & (int)CHECK_INFO.CHK_SEARCHED) != 0)
                {
                    GameObject piece = GameObject.Find("Piece" + id.ToString());

                    

                    Pauser.Pause(EffPause: true, gameoverPause: false, gameRestart: false);

                    // Queued with the anchor's info, which is read before PieceRemove(x, y) clears
                    // the cells.
                    RemoveKanji_Add(piece.GetComponent<RectTransform>().position, piece, FieldMap_OtherInfo[x,y]);

                    // The cells are cleared before neighbours are searched, so when a neighbour
                    // search reaches back to this piece its ID is no longer found and the
                    // recursion stops there.
                    PieceRemove(x, y);

                }

            }

        }

        /// <summary>
        /// Clears the piece anchored at (x, y) according to its size flag and adds score. Halves
        /// and quarters also add time. It then removes any touching finished kanji.
        /// </summary>
        public static void PieceRemove(int x, int y)
        {
            #region Deletedance
            if ((FieldMap_OtherInfo[x, y] & (int)POS_INFO.MAX) != 0)
            {
                TetojisCore.tmpScore += (int)Common.Score.MAX;
                PiecePOS_Clear(x, y + 1);
                PiecePOS_Clear(x + 1, y + 1);
                PiecePOS_Clear(x + 1, y);
                PiecePOS_Clear(x, y);

                RemovePieceSearch_MAX(x, y);//周辺のパーツ削除するかどうかを判断する
            }
            else if ((FieldMap_OtherInfo[x, y] & (int)POS_INFO.HALF_HEIGHT) != 0)
            {
                TetojisCore.tmpScore += (int)Common.Score.HARF;
                TetojisCore.tmpTime += (int)Common.PlusTimeNum.HARF;

                
                PiecePOS_Clear(x, y + 1);
                PiecePOS_Clear(x, y);
                RemovePieceSearch_HALF_HEIGHT(x, y);
            }
            else if ((FieldMap_OtherInfo[x, y] & (int)POS_INFO.HALF_WIDTH) != 0)
            {
                TetojisCore.tmpScore += (int)Common.Score.HARF;
                TetojisCore.tmpTime += (int)Common.PlusTimeNum.HARF;

                PiecePOS_Clear(x + 1, y);
                PiecePOS_Clear(x, y);
                RemovePieceSearch_HALF_WIDTH(x, y);
            }
            else
            {

                TetojisCore.tmpScore += (int)Common.Score.QUARTER;
                TetojisCore.tmpTime += (int)Common.PlusTimeNum.QUARTER;
                PiecePOS_Clear(x, y);
                RemovePieceSearch_QUARTER(x, y);
            }
            #endregion

        }

        



            /// <summary>
            /// The offsets list the eight cells bordering a 2x2 footprint: two above, two right,
            /// two left and two below. Each non-empty, non-wall cell there is passed by ID to
            /// PieceRemove(int), which removes it only if it is a finished kanji, so removal chains
            /// across touching kanji.
            /// </summary>
            private static void RemovePieceSearch_MAX(int x, int y) //パーツ削除2x2
        {
            int[] xx = new int[8] //x座標
            {
                0, 1, 2, 2, -1, -1, 0, 1
            };
            int[] yy = new int[8] //y座標
            {
                2, 2, 1, 0, 1, 0, -1, -1
            };

            for (int i = 0; i < xx.Length; i++)
            {
                // Cells below row 0, left of column 0 or right of column 9 are skipped before the
                // grid is read.
                if (0 > y + yy[i]) {

                    continue;
                }else if (0 > x + xx[i])
                {

                    continue;
                }
                else if (9 < x + xx[i])
                {

                    continue;
                }
                else if ((FieldMap[x + xx[i], y + yy[i]] > 0) && (FieldMap[x + xx[i], y + yy[i]] != Common.Define.FIELD_WALL))
                {
                    PieceRemove(FieldMap_ID[(x + xx[i]), (y + yy[i])]);
                }


            }

            // RemoveFlg is set after every search, nested ones included; RemoveKanji clears it
            // once the queue is played out.
            RemoveFlg = true;
            //全方位消せるように

        }

        


        /// <summary>
        /// Same as the 2x2 search, for a 1 wide, 2 tall footprint: one cell above, two on each side
        /// and one below.
        /// </summary>
        private static void RemovePieceSearch_HALF_HEIGHT(int x, int y) //パーツ削除1x2
        {
            int[] xx = new int[6] //x座標
            {
                 0, 1, 1, -1, -1, 0
            };
            int[] yy = new int[6] //y座標
            {
                 2, 1, 0, 1, 0, -1
            };



            for (int i = 0; i < xx.Length; i++)
            {
                if (0 > y + yy[i])
                {
                    
                    continue;
                }
                else if (0 > x + xx[i])
                {
                    
                    continue;
                }
                else if (9 < x + xx[i])
                {
                    
                    continue;
                }
                else if ((FieldMap[x + xx[i], y + yy[i]] > 0) && (FieldMap[x + xx[i], y + yy[i]] != Common.Define.FIELD_WALL))
                {
                   
                   PieceRemove(FieldMap_ID[(x + xx[i]), (y + yy[i])]);
                }


            }
            RemoveFlg = true;
        }

        /// <summary>
        /// For a 2 wide, 1 tall footprint: two cells above, one on each side and two below.
        /// </summary>
        private static void RemovePieceSearch_HALF_WIDTH(int x, int y) //パーツ削除2x1
        {
            int[] xx = new int[6] //x座標
            {
                 0, 1 , 2, -1, 0, 1
            };
            int[] yy = new int[6] //y座標
            {
                 1, 1, 0, 0, -1, -1
            };


            for (int i = 0; i < xx.Length; i++)
            {
                if (0 > y + yy[i])
                {
                    continue;
                }
                else if (0 > x + xx[i])
                {
                    continue;
                }
                else if (9 < x + xx[i])
                {
                    continue;
                }
                else if ((FieldMap[x + xx[i], y + yy[i]] > 0) && (FieldMap[x + xx[i], y + yy[i]] != Common.Define.FIELD_WALL))
                {
                   
                    PieceRemove(FieldMap_ID[(x + xx[i]), (y + yy[i])]);
                }


            }
            RemoveFlg = true;
        }

        /// <summary>
        /// For a single cell: its four orthogonal neighbours.
        /// </summary>
        private static void RemovePieceSearch_QUARTER(int x, int y) //パーツ削除1x1
        {
            int[] xx = new int[4] //x座標
            {
                 0, 1 , -1, 0
            };
            int[] yy = new int[4] //y座標
            {
                  1, 0 , 0 , -1 
            };

            for (int i = 0; i < xx.Length; i++)
            {
                if (0 > y + yy[i])
                {
                    continue;
                }
                else if (0 > x + xx[i])
                {
                    
                    continue;
                }
                else if (9 < x + xx[i])
                {
                    
                    continue;
                }
                else if ((FieldMap[x + xx[i], y + yy[i]] > 0) && (FieldMap[x + xx[i], y + yy[i]] != Common.Define.FIELD_WALL))
                {
                    PieceRemove(FieldMap_ID[(x + xx[i]), (y + yy[i])]);
                }


            }
            RemoveFlg = true;
        }

    }
}
