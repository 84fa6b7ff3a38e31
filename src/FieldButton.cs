/*
 * Turns touch input into control of the falling piece. A downward flick hands off to the
 * DownButton on DButton for fast dropping, an upward flick sets GameMain.UpFlick, and a held drag
 * steps the piece one column left or right per 0.9 cell widths dragged. base.Update runs before
 * the inherited FlickFlg is read. Input acts only while GamePlayFlg is set and no Pauser flag is
 * raised. Each column step updates both Common.TetojisCore.ArrayX and the piece image, 108 units
 * per column, after IsMoveL or IsMoveR checks KanjiFormation.FieldMap for the current shape.
 */
using UnityEngine;
using ElteLin;

/// <summary>
/// タッチ処理
/// </summary>
/// <remarks>
/// タップ操作などによる画面効果を演出します。
/// </remarks>
public class FieldButton : ZALDENIX_FlickSystem
{
	// FlickFlgの残りフレームと比べる値（DOWN 0、UP 1）
	// 下フリックは残りが0より多ければ一度だけ速く落とし、上フリックは1より多い間UpFlickを立て、1未満で下ろす
	new enum FlickDir { DOWN, UP }

	// ゲームメインプレハブ
	GameMain piece;

    // タッチタイム
    float touchCnt;

    // 初めてタッチされた時間
    float firstTouchPos;

    // 横の移動距離基準値
    const float MoveDistance = 0.9f;

    // Use this for initialization
    void Start () {
        Init();
        piece = GameObject.Find("GameMain").GetComponent<GameMain>();
    }

    // Update is called once per frame
    void Update () {
        base.Update();
        if (Common.TetojisCore.GamePlayFlg && !Pauser.GetPauseFlg() && !Pauser.GetEffPauseFlg() && !Pauser.GetGameOverPauseFlg() && !Pauser.GetGameRestartFlg())
        {
            // ↓フリックしたら
            if (FlickFlg[1] > (byte)FlickDir.DOWN)
            {
                // 移動SEを鳴らす
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("move", 0.0f);
                // Writes 1 back into the flag, then passes MoveCnt 2 and speedUpFlg to DownButton,
                // which performs the fast drop.
                FlickFlg[1] = 1;
                touchCnt = 0;
                DownButton DButton = GameObject.Find("DButton").GetComponent<DownButton>();
                DButton.MoveCnt = 2;
                DButton.speedUpFlg = true;
            }
            else
            {
                // ↑フリックしていたら
                if (FlickFlg[0] > (byte)FlickDir.UP)
                {
                    piece.UpFlick = true;
                }
                // A flag of exactly 1 leaves UpFlick as it was.
                if (FlickFlg[0] < (byte)FlickDir.UP)
                {
                    piece.UpFlick = false;
                }

                //ずっとくりかえす
                if (Func.GetTouch(0))
                {
                    // The anchor x is re-read every frame while touchCnt is below 1, so drag
                    // distance only counts from the frame where the summed FPS reaches 1.
                    // Releasing the touch resets the count.
                    if (touchCnt < 1)
                    {
                        firstTouchPos = Func.GetTouchPos(0).x;
                    }
                    touchCnt += Common.Define.FPS;

                    // Only touches within 650 units above or below this object's y move the piece,
                    // and both steps also need ArrayY below 13.
                    if (transform.position.y - 650 < Func.GetTouchPos(0).y && transform.position.y + 650 > Func.GetTouchPos(0).y)
                    {
                        // 指が右にずれていたら
                        if (Common.TetojisCore.ArrayY < 13 && IsMoveR() && (Func.GetTouchPos(0).x - firstTouchPos) > MoveDistance * 108)
                        {
                            // The anchor advances by the threshold rather than to the finger, so a
                            // long drag gives one step per frame. A 250-unit drag right steps at
                            // once and leaves 152.8 past the anchor. It steps again next frame and
                            // leaves 55.6, below the 97.2 threshold.
                            firstTouchPos += MoveDistance * 108;
                            // 移動SEを鳴らす
                            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("move", 0.0f);
                            piece.SpeedUpR = true;
                            Common.TetojisCore.ArrayX++;
                            // パーツの位置を一つ右にずらす
                            piece.Piece.transform.localPosition = new Vector2(piece.Piece.transform.localPosition.x + 108, piece.Piece.transform.localPosition.y);
                        }

                        // 指が左にずれていたら
                        if (Common.TetojisCore.ArrayY < 13 && IsMoveL() && (Func.GetTouchPos(0).x - firstTouchPos) < (-1) * MoveDistance * 108)
                        {
                            firstTouchPos -= MoveDistance * 108;
                            // 移動SEを鳴らす
                            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("move", 0.0f);
                            piece.SpeedUpL = true;
                            Common.TetojisCore.ArrayX--;
                            // パーツの位置を一つ左にずらす
                            piece.Piece.transform.localPosition = new Vector2(piece.Piece.transform.localPosition.x - 108, piece.Piece.transform.localPosition.y);
                        }
                    }
                }
                else
                {
                    piece.SpeedUpR = false;
                    piece.SpeedUpL = false;
                    touchCnt = 0;
                }
            }
        }
    }
    // 左に移動できるかの判定
    private bool IsMoveL()
    {
        // Shapes 0 and 1 are two rows tall, so both rows of the column to the left must be empty,
        // and ArrayY below 12 keeps ArrayY+1 at most 12. Shapes 2 and 3, and any other value, need
        // only the single cell to the left.
        switch (Common.TetojisCore.KanjiPartsSize)
        {
            // 横の状態だったら
            case 0:
            case 1:
                // 横に並んだ二つのうち左側が移動できるか
                if (Common.TetojisCore.ArrayY < 12 && KanjiFormation.FieldMap[Common.TetojisCore.ArrayX - 1, Common.TetojisCore.ArrayY] < 1
                    && KanjiFormation.FieldMap[Common.TetojisCore.ArrayX - 1, Common.TetojisCore.ArrayY + 1] < 1)
                {
                    return true;
                }
                break;
            // 横以外の状態だったら
            default:
                // 左側が移動できるか
                if (KanjiFormation.FieldMap[Common.TetojisCore.ArrayX - 1, Common.TetojisCore.ArrayY] < 1)
                {
                    return true;
                }
                break;
        }
        return false;
    }
    // 右に移動できるかの判定
    private bool IsMoveR()
    {
        // The tested column depends on width. The two-wide shapes 0 and 2 look at ArrayX+2 and
        // require it below 9, and the one-wide shapes 1 and 3 look at ArrayX+1. The tall shapes 0
        // and 1 check two rows. Any size outside 0 to 3 returns false.
        switch (Common.TetojisCore.KanjiPartsSize)
        {
            // 特四角の状態だったら
            case 0:
                // 右側の縦の二つが移動できるか
                if (Common.TetojisCore.ArrayY < 12 && Common.TetojisCore.ArrayX + 2 < 9 &&  KanjiFormation.FieldMap[Common.TetojisCore.ArrayX + 2, Common.TetojisCore.ArrayY] < 1
                    && KanjiFormation.FieldMap[Common.TetojisCore.ArrayX + 2, Common.TetojisCore.ArrayY + 1] < 1)
                {
                    return true;
                }
                break;
            // 横の二つが縦に並んだ状態
            case 1:
                // 右側の縦の二つが移動できるか
                if (Common.TetojisCore.ArrayY < 12 && KanjiFormation.FieldMap[Common.TetojisCore.ArrayX + 1, Common.TetojisCore.ArrayY] < 1
                    && KanjiFormation.FieldMap[Common.TetojisCore.ArrayX + 1, Common.TetojisCore.ArrayY + 1] < 1)
                {
                    return true;
                }
                break;
            // 縦横反転した横の二つの状態
            case 2:
                // 右側が移動できるか
                if (Common.TetojisCore.ArrayX + 2 < 9 && KanjiFormation.FieldMap[Common.TetojisCore.ArrayX + 2, Common.TetojisCore.ArrayY] < 1)
                {
                    return true;
                }
                break;
            // 横の二つの状態
            case 3:
                // 右の横のユニオンの右側
                if (KanjiFormation.FieldMap[Common.TetojisCore.ArrayX + 1, Common.TetojisCore.ArrayY] < 1)
                {
                    return true;
                }
                break;
        }
        return false;
    }
}
