/*
 * Lets the player tap a settled piece to remove it. While touch 0 stays inside this piece's
 * square, touchCnt grows. On release, if it grew and no move, flick or fast-drop flag is set on
 * GameMain or DownButton, the piece is removed unless it is the falling piece. Nothing happens
 * while any of the four Pauser flags is set.
 */
using UnityEngine;
using Common;

public class PieceTouch : MonoBehaviour
{
	private float			touchCnt;
	private bool			ChangeFlg;
	private GameMain		piece;
	private DownButton		down;

	// Use this for initialization
	void Start()
	{
		ChangeFlg		= false;
		piece			= GameObject.Find("GameMain").GetComponent<GameMain>();
		down			= GameObject.Find("DButton").GetComponent<DownButton>();
	}

	// Update is called once per frame
	public void Update()
	{
		if (Pauser.GetPauseFlg() == false && Pauser.GetEffPauseFlg() == false &&
			Pauser.GetGameOverPauseFlg() == false && Pauser.GetGameRestartFlg() == false)
		{
			if (ElteLin.Func.GetTouch(0) == false)
			{
				if(0.0f < touchCnt)
				{
					if(piece.SpeedUpR == false && piece.SpeedUpL == false && piece.UpFlick == false && down.speedUpFlg == false)
					{
						ChangeFlg	= true;
					}
				}
				if(ChangeFlg == true)
				{
					ChangeFlg	= false;
					
					// Comparing names keeps the piece under player control from being removed.
					if (piece.Piece.name.CompareTo(this.name) != 0)
					{
						string numStr = this.name;
						// The object's name must be "Piece" plus an integer, e.g. "Piece12" gives
						// "12", or int.Parse throws.
						numStr = numStr.Substring(5);	//「Piece」という文字を抜いて、数字だけにする。
						
						print(numStr);
						FieldCommon.FieldUpdate.PieceRemove(int.Parse(numStr));
					}
				}
				// Reset on every frame without a touch, so one tap triggers at most one removal.
				touchCnt = 0;
			}
			else
			{
				// Hit test against a square of side 2 × PIECE_HALFSIZE centred on the piece; a
				// touch outside it leaves touchCnt unchanged.
				if (this.transform.position.x - Define.PIECE_HALFSIZE < ElteLin.Func.GetTouchPos(0).x&&
				    this.transform.position.x + Define.PIECE_HALFSIZE > ElteLin.Func.GetTouchPos(0).x&&
				    this.transform.position.y - Define.PIECE_HALFSIZE < ElteLin.Func.GetTouchPos(0).y&&
				    this.transform.position.y + Define.PIECE_HALFSIZE > ElteLin.Func.GetTouchPos(0).y)
				{
					touchCnt += Define.FPS;
				}
			}
		}
	}
};
