/*
 * Holds the game's shared constants and static state. Define gives the field size and frame
 * counts. TetojisCore keeps the play mode, falling piece, score, stage goals, unlocked kanji, deck
 * and experience as static fields that scenes read and write directly. It also supplies helpers: a
 * typer that shows a message one character per call, the spawn cell for a new piece, the
 * landing-line scale, and the end-of-game step that decides mission success and saves the
 * free-play high score before the result screen reads these values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Common
{
    //定数定義
    public static class Define
    {

        public const int PIECE_HALFSIZE = 108;  //漢字ピースの1/2サイズ

        public const int FIELD_HEIGHT = 16;      //フィールドの高さ
        public const int FIELD_WIDTH = 10;     //フィールドの幅
        public const int FIELD_WALL = 999;    //壁認識用の数値

        public const int DOWNCNT = 60;//60フレームで落下（約1秒に1回）

        public const int EFFCNT = 60;//60フレームでエフェクト終了

        /// <summary>
        /// Evaluated once, when Define is statically initialised, from that frame's Time.deltaTime;
        /// it is not recomputed later.
        /// </summary>
        public static float FPS = 0.075f / Time.deltaTime;//秒間フレーム数（秒間60前後）

    }


    //プレイモード（TetojisCore.PlayMode の値）
    public static class PLAYMODE
    {
        public const int STAGE = 1;
        public const int SELECT = 3;
    }

    //変数定義
    public class TetojisCore
    {
        //メニューのpublic変数
        public static bool GamePlayFlg;//ゲームプレイ中かどうかのフラグ

        //遊ぶ場所のpublic変数
        public static int PlayMode;//0:フリープレイ 1:ストーリー 2:ver1.0.0

        //チュートリアル用のpublic変数
        public static int StageTutorialNo; //チュートリアルの番号 0:チュートリアルやってない 1:1回やった 2:2回やった 3:3回やった 4:全てのチュートリアル終了

        //フィールド用のpublic変数
        public static int ArrayX;//落下してくる位置（X軸）
        public static int ArrayY;//落下してくる位置（Y軸）
        public static int KanjiPartsNo;//落下させる漢字の番号
        public static int KanjiPartsSize;//落下させる漢字のサイズ

        //タッチ用のpublic変数
        public static int TouchObjID;//タッチされた場所

        //カウント用のpublic変数
        public static float EffCnt;

        //得点計算用のpublic変数
        public static float TimeCnt;
        public static int Score;//得点
        public static int tmpScore;//得点
        public static int tmpTime;//得点
        public static int Chain;//連鎖回数

        //ステージクリア用のpublic変数
        public static int StageGoalKind;        //0:特定の漢字を作る 1:指定した点数以上 2:指定した種類の漢字を回収 5〜8:指定した点数以上＆指定した種類の漢字を回収
        public static string StageGoal;   //目標値
        public static string StageMission;//ステージの目標値
        public static int ThisStageID; //ステージ番号
        /// <summary>
        /// Distinct landed kanji; its Count is compared against the kanji-kind goals.
        /// </summary>
        public static List<string> SuccessKanji = new List<string>(); //着地した漢字に被りがない漢字
        public static bool isMissonSuccess;//ステージの目標の真偽
        public static int NormaScore;//得点ノルマ
        public static int NormaKanjiKindNum;//獲得漢字の種類数ノルマ
        public static string CanUseKanji; //使用可能な漢字の文字列
        private static int PARTS_KANJI_MAX;
        private static int UNION_KANJI_MAX;
        public static string ThisStageKanji;//使用可能な漢字の文字列

        //漢字ずかん用のpublic変数
        public static int DeckNo; //選択しているデッキ
        public static string[] Deck = new string[3];//デッキに漢字IDを入れる使い方
        public static string DicKanji;
        public static string NewSuccessKanji;

        //経験値用のpublic変数
        public static int MaxEXP;
        public static int NowEXP;
        public static int NextKanjiFlg;

        //チュートリアル用のpublic変数
        public static int[] NextKanjiNo = { 0, 0, 0 }; //0で子で1が漢字で2が先生

        //メッセージシステム用の変数
        private static int MsgCnt;//全角1文字ずつ表示させるための変数
        /// <summary>
        /// Text typed so far by TalkSystem; MsgCnt is the index of the next character of msg to
        /// append.
        /// </summary>
        private static string DispMsg = string.Empty;

        //ライン用
        private static Vector2[] LineRect = new Vector2[4];

        /// <summary>
        /// Call before each new message, otherwise TalkSystem keeps appending to the previous text
        /// from the previous index.
        /// </summary>
        public static void TalkSystemInit()
        {
            MsgCnt = 0;
            DispMsg = string.Empty;
        }

        /// <summary>
        /// Call once per tick: each call appends msg[MsgCnt] and shows the text, returning true
        /// once the last character is shown. For a three-character message, calls one and two
        /// return false and call three returns true. msg must be non-empty because msg[0] is read.
        /// </summary>
        public static bool TalkSystem(Text txt, string msg)
        {
            DispMsg += msg[MsgCnt];
            txt.text = DispMsg;

            if (MsgCnt < msg.Length - 1)
            {
                MsgCnt++;

                return false;
            }

            return true;
        }

        //着弾場所を指す矢印の位置の更新
        public static void FallLineSizeUpdate(RectTransform line)
        {

            //矢印の位置の設定
            LineRect[0] = new Vector2(1.0f, (ArrayY - 1) / 10f);
            LineRect[1] = new Vector2(0.5f, (ArrayY - 1) / 10f);
            LineRect[2] = new Vector2(1.0f, (ArrayY - 1) / 10f);
            LineRect[3] = new Vector2(0.5f, (ArrayY - 1) / 10f);

            // KanjiPartsSize must be 0–3: sizes 0 and 2 give X scale 1.0 and sizes 1 and 3 give
            // 0.5, while Y grows with the spawn row, for example ArrayY 11 gives (11 - 1) / 10 =
            // 1.0.
            line.localScale = LineRect[TetojisCore.KanjiPartsSize];

        }

        //パーツ漢字の上限を取得
        public static int GetPartsKanjiMax()
        {
            return PARTS_KANJI_MAX;
        }

        //結合済み漢字の上限を取得
        public static int GetUnionKanjiMax()
        {
            return UNION_KANJI_MAX;
        }

        //パーツ漢字の上限をセット
        public static void SetPartsKanjiMax(int num)
        {
            PARTS_KANJI_MAX = num;
        }

        //結合済み漢字の上限をセット
        public static void SetUnionKanjiMax(int num)
        {
            UNION_KANJI_MAX = num;
        }

        //漢字の設定
        public static void KanjiPartsUpdate(int kanjiNo)
        {

            // Spawn column is FIELD_WIDTH / 2 - 1 = 4.
            ArrayX = Define.FIELD_WIDTH / 2 - 1;

            // Spawn row is the first of rows 11 and 12 (FIELD_HEIGHT * 6 / 8 - 1 and the next row)
            // whose cell in column 4 holds a value below 1; if both are taken, row 13 is used
            // without checking it.
            if (KanjiFormation.FieldMap[Define.FIELD_WIDTH / 2 - 1, Define.FIELD_HEIGHT * 6 / 8 - 1] < 1)
            {
                ArrayY = Define.FIELD_HEIGHT * 6 / 8 - 1;
            }

            else if (KanjiFormation.FieldMap[Define.FIELD_WIDTH / 2 - 1, Define.FIELD_HEIGHT * 6 / 8] < 1)
            {
                ArrayY = Define.FIELD_HEIGHT * 6 / 8;
            }

            else
            {
                ArrayY = Define.FIELD_HEIGHT * 6 / 8 + 1;
            }

            KanjiPartsNo = kanjiNo;
        }

        // ゲームオーバー時にリザルト画面に渡すデータの作成
        public static void GameOver_ResultPreparation()
        {

            AdmobManager.Instance.SetFalse_Video_PlayEnd();

            //ステージプレイ時
            if (PlayMode == PLAYMODE.STAGE)
            {
                // Only sets isMissonSuccess to true and never clears it, so on failure whatever
                // value it held before remains; kind 0 has no case and leaves it unchanged.
                switch (TetojisCore.StageGoalKind)
                {
                    //指定した点数以上
                    case 1:

                        // Kind 1 compares against NormaScore, while kinds 5–8 parse StageGoal
                        // instead.
                        if (Common.TetojisCore.Score >= Common.TetojisCore.NormaScore)
                        {
                            TetojisCore.isMissonSuccess = true;
                        }

                        break;

                        //指定した種類の漢字を回収
                    case 2:

                        if (TetojisCore.SuccessKanji.Count >= Common.TetojisCore.NormaKanjiKindNum)
                        {
                            TetojisCore.isMissonSuccess = true;
                        }

                        break;

                        //指定した点数以上＆指定した種類の漢字を回収
                    case 5:

                        // Kinds 5–8 need StageGoalKind + 2 distinct kanji (7 to 10) and a score of
                        // at least StageGoal; int.Parse throws a FormatException if StageGoal is
                        // not a whole number.
                        if (TetojisCore.SuccessKanji.Count >= 7 && TetojisCore.Score >= int.Parse(TetojisCore.StageGoal))
                        {
                            TetojisCore.isMissonSuccess = true;
                        }

                        break;

                    case 6:

                        if (TetojisCore.SuccessKanji.Count >= 8 && TetojisCore.Score >= int.Parse(TetojisCore.StageGoal))
                        {
                            TetojisCore.isMissonSuccess = true;
                        }

                        break;

                    case 7:

                        if (TetojisCore.SuccessKanji.Count >= 9 && TetojisCore.Score >= int.Parse(TetojisCore.StageGoal))
                        {
                            TetojisCore.isMissonSuccess = true;
                        }

                        break;

                    case 8:

                        if (TetojisCore.SuccessKanji.Count >= 10 && TetojisCore.Score >= int.Parse(TetojisCore.StageGoal))
                        {
                            TetojisCore.isMissonSuccess = true;
                        }

                        break;

                }
            }

            //それ以外の時
            else
            {

                // Only a strictly higher score sets the record, so tying it is not a success;
                // PlayerPrefs.Save runs even when no record was set.
                if (PlayerPrefs.GetInt("HighScore") < TetojisCore.Score)
                {
                    PlayerPrefs.SetInt("HighScore", TetojisCore.Score);

                    TetojisCore.isMissonSuccess = true;
                }


                PlayerPrefs.Save();
            }
        }

        //ボタンの形でリザルトの決定を行う
        //ボタンをタッチした際に画像の色を透過させて
        //TouchObjIDをやボタンの番号を保存し
        //FadeManageに飛ばすイメージ
        public static void GetTouchObjID(int id)
        {
            TouchObjID = id;
        }

        public static void ChangeColor(GameObject obj,float r, float g, float b, float a)
        {
            Image img = obj.GetComponent<Image>();
            // Channels are given on a 0–255 scale and divided by 255 for Unity's 0–1 Color, so a =
            // 128 gives alpha of about 0.5.
            img.color = new Color(r / 255f, g / 255f, b / 255f, a / 255f);
        }
    }
}
