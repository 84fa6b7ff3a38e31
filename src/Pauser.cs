/*
 * Freezes and unfreezes every registered object together, and keeps four static pause flags that
 * other code reads through the getters. Each instance adds itself to a shared static list in Start
 * and removes itself in OnDestroy. Pause and Resume set or clear one flag, then walk that list;
 * Resume walks it only once no flag is left set.
 * Each instance records which child Behaviours were enabled, disables them, and later re-enables
 * exactly that recorded set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class Pauser : MonoBehaviour
{
	Behaviour[] pauseBehavs;
	
	/// <summary>
	/// Shared by every instance, so one static Pause or Resume call reaches all live Pausers in the
	/// loaded scenes.
	/// </summary>
	private static List<Pauser> targets = new List<Pauser>();
	
	private static bool PauseFlg = false;			// ポーズフラグ	
	private static bool GameOverPauseFlg = false;	// 特殊ポーズフラグ　ゲームオーバー時
	private static bool GameRestartFlg = false;		// 特殊ポーズフラグ	ゲームリスタート時
	private static bool EffPauseFlg = false;		// 特殊ポーズフラグ	エフェクト等気にしない時
	
	//================================
	// ポーズフラグ管理
	//================================
	void Start()
	{
		// Only the first Pauser to register clears all four static flags, so one that starts
		// later, during a pause that is still in effect, leaves them set.
		targets.Add (this);
		
		// フラグの初期化
		if (targets.Count == 1) { FlgReset (); }
	}

	public static void FlgReset()
	{
		// フラグの初期化
		PauseFlg = false;			// ポーズフラグ	
		EffPauseFlg = false;		// 特殊ポーズフラグ	エフェクト等気にしない時
		GameOverPauseFlg = false;	// 特殊ポーズフラグ　ゲームオーバー時
		GameRestartFlg = false;		// 特殊ポーズフラグ	ゲームリスタート時
	}

	void OnDestroy()
	{
		targets.Remove (this);
	}

	void OnPause()
	{
		// A second Pause while already paused returns here, so the first snapshot is kept and
		// Resume re-enables only what was running before the first Pause.
		if (pauseBehavs != null) {return;}

		// Only Behaviours enabled at this moment are recorded, so components that were already
		// disabled stay disabled after Resume; the Pauser is itself a Behaviour and disables
		// itself here, which does not stop the static calls from reaching it.
		pauseBehavs = System.Array.FindAll (GetComponentsInChildren<Behaviour> (), obj => obj.enabled);
		
		foreach (Behaviour behav in pauseBehavs)
		{
			behav.enabled = false;
		}
		
	}
	
	void OnResume()
	{
		if (pauseBehavs == null) {return;}

		foreach (Behaviour behav in pauseBehavs)
		{
			behav.enabled = true;
		}
		// Clearing the snapshot lets the next Pause take a fresh one.
		pauseBehavs = null;	
	}
	

	//================================
	// フラグ情報取得	
	//================================
	public static bool GetPauseFlg()
	{
		return PauseFlg;
	}
	public static bool GetEffPauseFlg()
	{
		return EffPauseFlg;
	}
	public static bool GetGameOverPauseFlg()
	{
		return GameOverPauseFlg;
	}
	public static bool GetGameRestartFlg()
	{
		return GameRestartFlg;
	}

	//================================
	// ポーズ（止める）
	//================================
	public static void Pause(bool EffPause = false, bool gameoverPause = false, bool gameRestart = false)
	{

		// Only the first true argument is applied, in the order effect, game over, restart; with
		// no arguments the normal pause flag is set.
		if( EffPause ){
			EffPauseFlg = true;
		}else if( gameoverPause ){
			GameOverPauseFlg = true;
		}else if( gameRestart ){
			GameRestartFlg = true;
		}else{
			PauseFlg = true;
		}

		foreach (Pauser target in targets) {
			target.OnPause();
		}
		
	}
	
	
	//================================
	// レジューム（動かす）
	//================================
	public static void Resume(bool EffPause = false, bool gameoverPause = false, bool gameRestart = false)
	{
		// Clears only the chosen flag; the targets resume only once no pause flag is left set.
		if( EffPause ){
			EffPauseFlg = false;
		}else if( gameoverPause ){
			GameOverPauseFlg = false;
		}else if( gameRestart ){
			GameRestartFlg = false;
		}else{
			PauseFlg = false;
		}

		// 他のポーズが残っていれば動かさない
		if (PauseFlg || EffPauseFlg || GameOverPauseFlg || GameRestartFlg) { return; }

		foreach (Pauser target in targets)
		{
			target.OnResume();
		}
		
		
	}

}
