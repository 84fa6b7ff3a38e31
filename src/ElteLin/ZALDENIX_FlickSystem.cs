/*
 * Turns mouse or touch drags into flick directions. Each frame it counts down the per-direction
 * flags. While the button stays held it records raw mouse deltas. On release it averages the
 * deltas and sets the flag for the dominant direction to 10 frames.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

//========================================
// フリックシーんの制御（スマホモード使用時)
//========================================
namespace ElteLin{
	public class ZALDENIX_FlickSystem : MonoBehaviour {
		public	Vector2		FlickDir;							// フリックした方向(すぐ消える情報なので、戻って貰ったら値抜いてください)
		/// <summary>
		/// Index 0 Up, 1 Down, 2 Left, 3 Right; a value above zero means that flick happened within
		/// the last few frames.
		/// </summary>
		public	int[]		FlickFlg;							// Up,Down,Left,Right (需要あったら追加オネガイシマス)
		public	bool		TouchFlg;
		/// <summary>
		/// This is the threshold the averaged delta must exceed on its dominant axis; anything at
		/// or below it counts as a tap and sets no flag.
		/// </summary>
		public	float		Margin  = 0.8f;
		public	GameObject[]		FlickDisplay;
		
		private List<Vector2> MouseLog;
		
		public ZALDENIX_FlickSystem(){
			// 初期化
			FlickFlg = new int[4];
			MouseLog = new List<Vector2>();
		}

		// 初期化
		public void Init(){
			// 初期化
			FlickFlg = new int[4];
			MouseLog = new List<Vector2>();
		}
		// Update
		public void Update(){
			// フラグフレーム減少
			for( int i=0; i<FlickFlg.Length; ++i ){
				if( FlickFlg[i] > 0 ){
					// フレームを減らす
					FlickFlg[i] --;
				}
				
			}
			
			// フリックしてるかどうか
			if( TouchFlg && TouchFlg == Input.GetMouseButton(0) ){
				Vector2 temp = new Vector2(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y"));

				// 移動値を保存
				MouseLog.Add(temp);
				
				// 移動値の数が多ければログ削除
				if( MouseLog.Count > 10){MouseLog.RemoveAt(0);}
			}
			// 最初はTouchFlg false で、MouseLogになにか値が入って入れば、計算・・そしたら初期化としまーす。
			else if( MouseLog.Count > 0){
				FlickDir = new Vector2(0, 0);
				
				// ログの平均をとる
				for( int i=0; i<MouseLog.Count; ++i ){
					FlickDir += MouseLog[i];
				}
				
				// 平均をとる
				FlickDir /= MouseLog.Count;
				
				// 方向計算開始
				if( Func.Abs( FlickDir.x ) > Func.Abs( FlickDir.y ) ){
					if( Func.Abs( FlickDir.x ) > Margin ){
						if( FlickDir.x < 0 ){			// 左フリック
							FlickFlg[ 2 ] = 10;
						}else{							// 右フリック
							FlickFlg[ 3 ] = 10;
						}
					}
				}else{
					if( Func.Abs( FlickDir.y ) > Margin ){
						if( FlickDir.y < 0 ){			// 下フリック
							FlickFlg[ 1 ] = 10;
						}else{							// 上フリック
							FlickFlg[ 0] = 10;
						}
					}
				}
				
				
				// ログ完全削除
				MouseLog.Clear();
			}
			
			// タッチフラグ更新
			TouchFlg = Input.GetMouseButton(0);
			
		}
	}
}
