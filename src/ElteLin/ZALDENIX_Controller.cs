/*
 * Reads gamepad buttons through Unity's Input Manager. A logical key is mapped to a
 * platform-specific button name. Android and the Windows player or editor are supported; every
 * other platform always returns false.
 */
using UnityEngine;

//========================================
// ゲームパッドの制御
//========================================
namespace ElteLin{
	public class ZALDENIX_Controller {

		//================================
		// 重要・・配列の並び順変更しないでください
		//================================
		// 0 = PC , 1 = Android
		static	string[,]	codeName = new string[,] {
			{ "JoyBtn_02",			"JoyBtn_13"},			// A_ボタン　= XBOX360仕様(black)で言うAボタン
			{ "JoyBtn_01",			"JoyBtn_01"},			// B_ボタン	= XBOX360仕様(black)で言うBボタン
			{ "JoyBtn_03",			"JoyBtn_02"},			// X_ボタン	= XBOX360仕様(black)で言うXボタン
			{ "JoyBtn_00",			"JoyBtn_00"},			// Y_ボタン	= XBOX360仕様(black)で言うYボタン
			{ "Option",				"JoyBtn_06"},			// ポーズ
		};
		
		private enum PLATFORM
		{
			PC,
			ANDROID
		}

		///------------------------------
		/// ボタン状態取得
		///------------------------------
		// 押された際の値を取得
		public static bool	GetKey( KEYCODE keycode){
			// Input.GetButton throws an ArgumentException if the name is not defined in the Input
			// Manager, so every string here must exist there.
			if( Application.platform == RuntimePlatform.Android ){	// Android
				return Input.GetButton(codeName[(int)keycode, (int)PLATFORM.ANDROID]);
			}else if( Application.platform == RuntimePlatform.WindowsPlayer
			         || Application.platform == RuntimePlatform.WindowsEditor ){	// PC
				return Input.GetButton(codeName[(int)keycode, (int)PLATFORM.PC]);
			}
			
			return false;
		}
		
		// 押された瞬間の値を取得
		public static bool	PushKey( KEYCODE keycode){
			if( Application.platform == RuntimePlatform.Android ){	// Android
				return Input.GetButtonDown(codeName[(int)keycode, (int)PLATFORM.ANDROID]);
			}else if( Application.platform == RuntimePlatform.WindowsPlayer
			         || Application.platform == RuntimePlatform.WindowsEditor ){	// PC
				
				if( Input.GetButtonDown(codeName[(int)keycode, (int)PLATFORM.PC]) ){
					return true;
				}
			}
			
			return false;
		}
	}
}
