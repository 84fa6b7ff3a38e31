/*
 * OnClick does not move the piece down. It cycles the falling piece through four shapes,
 * KanjiPartsSize 0 to 3, and takes each shape's image scale from PieceRect. Update drives fast
 * dropping after FieldButton sets speedUpFlg. Both do nothing while any Pauser flag is set, and
 * both share Common.TetojisCore's position and the GameMain piece.
 */
using UnityEngine;

/// <summary>
/// 移動ボタン
/// </summary>
/// <remarks>
/// 移動の処理を行います。
/// </remarks>
public class DownButton : MonoBehaviour
{
    /// <summary>
    /// Grows by Common.Define.FPS each Update. FieldButton seeds it with 2, equal to CntMax, so
    /// with a positive FPS the first tick after a flick already exceeds it.
    /// </summary>
    public float MoveCnt = 0;

    // ゲームメインプレハブ
    GameMain piece;

    // speedUpのフラグ
    public bool speedUpFlg = false;

    // 漢字パーツの画面上での場所
    private Vector2[] PieceRect = new Vector2[4];

    // 高速移動用
    int CntMax = 2;

    // Use this for initialization
    void Start ()
    {
        // Scale per shape: x of 1 means two columns wide and 0.5 one column; y of 1 means two rows
        // tall and 0.5 one row. This matches the cells FieldButton checks for each shape.
        PieceRect[0] = new Vector2(1.00f, 1.00f);
        PieceRect[1] = new Vector2(0.50f, 1.00f);
        PieceRect[2] = new Vector2(1.00f, 0.50f);
        PieceRect[3] = new Vector2(0.50f, 0.50f);
        piece = GameObject.Find("GameMain").GetComponent<GameMain>();
    }
    //　ボタンが押されていたらの処理
    public void OnClick()
    {
        if (!Pauser.GetPauseFlg() && !Pauser.GetEffPauseFlg() && !Pauser.GetGameOverPauseFlg() && !Pauser.GetGameRestartFlg())
        {
            // 漢字パーツの状態が横の状態だったら
            if (Common.TetojisCore.KanjiPartsSize == 1 || Common.TetojisCore.KanjiPartsSize == 3)
            {
                // 右に１動かしても
                if (KanjiFormation.FieldMap[Common.TetojisCore.ArrayX+1, Common.TetojisCore.ArrayY] == 0)
                {
                    // 回転できるなら
                    if (Common.TetojisCore.KanjiPartsSize < 3)
                    {
                        // Shapes 1 and 3 are one column wide, and the next shapes, 2 and 0, are
                        // two wide, so the right cell must be empty. Otherwise the piece first
                        // steps one column left. With both sides blocked the shape stays the same,
                        // yet the sound and scale below still apply.
                        Common.TetojisCore.KanjiPartsSize++;
                    }
                    // 回転できないなら
                    else
                    {
                        Common.TetojisCore.KanjiPartsSize = 0;
                    }
                }
                else if (KanjiFormation.FieldMap[Common.TetojisCore.ArrayX - 1, Common.TetojisCore.ArrayY] == 0)
                {
                    Common.TetojisCore.ArrayX--;
                    // パーツの画像を横の場合一つ横にずらす
                    piece.Piece.transform.localPosition = new Vector2(piece.Piece.transform.localPosition.x - 108, piece.Piece.transform.localPosition.y);
                    // 回転できるなら
                    if (Common.TetojisCore.KanjiPartsSize < 3)
                    {
                        Common.TetojisCore.KanjiPartsSize++;
                    }
                    // 回転できないなら
                    else
                    {
                        Common.TetojisCore.KanjiPartsSize = 0;
                    }
                }
            }
            // 回転できるなら
            else if (Common.TetojisCore.KanjiPartsSize < 3)
            {
                Common.TetojisCore.KanjiPartsSize++;
            }
            // 回転できないなら
            else
            {
                Common.TetojisCore.KanjiPartsSize = 0;
            }
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("change", 0.0f);
            piece.PieceImage.transform.localScale = (PieceRect[Common.TetojisCore.KanjiPartsSize]);
        }
    }

    // Update is called once per frame
    void Update ()
    {
        if (speedUpFlg && !Pauser.GetPauseFlg() && !Pauser.GetEffPauseFlg() && !Pauser.GetGameOverPauseFlg() && !Pauser.GetGameRestartFlg())
        {
            MoveCnt += Common.Define.FPS;

            // Fast drop ends once ArrayY falls to 1 or GameMain reports the piece can't move.
            // While it lasts, each time MoveCnt passes CntMax, DownCnt is raised to DOWNCNT and
            // never lowered.
            if ((1 < Common.TetojisCore.ArrayY) && piece.IsMove())
            {
                if (MoveCnt > CntMax)
                {
                    MoveCnt = 0;
                    if (piece.DownCnt < Common.Define.DOWNCNT)
                    {
                        piece.DownCnt = Common.Define.DOWNCNT;
                    }
                }
            }
            else
            {
                speedUpFlg = false;
            }
        }
    }
}
