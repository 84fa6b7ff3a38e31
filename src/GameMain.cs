/*
 * Runs one play session of a falling-piece kanji puzzle. Start resets shared TetojisCore state,
 * clones the scene's template Piece object into Piece1 and loads it through PieceSet, which drops
 * it one or two rows depending on the top of KanjiFormation.FieldMap. While GamePlayFlg is set,
 * each Update checks stage mission goals and advances DownCnt. That counter steps the active piece
 * down one 108-unit row at a time while IsMove finds room, and lands it into FieldUpdate once it
 * is blocked. A second clone waits at spawnPos and becomes active through PieceSet on landing;
 * PartsName and tmpPartsName track the two clones. Pause, restart and game-over panels are shown
 * and hidden by sliding them 1920 units, running out of time offers an extension tied to the ad
 * video state, and pending score and time are applied once KanjiFormation.RemoveFlg clears.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using FieldCommon;
using Common;

public class GameMain : MonoBehaviour
{
	//落下する文字
	public RectTransform Piece;
	/// <summary>
	/// Holds the most recently spawned waiting clone; only its scale is set through it.
	/// </summary>
	public RectTransform Piece2;
	public RectTransform PieceImage;

	//赤い線(子にポイントがある)
	public RectTransform Field;

	/// <summary>
	/// Position of the template piece, captured in Start and reused for every clone.
	/// </summary>
	private Vector3 spawnPos;
	/// <summary>
	/// Set when the active piece is low enough and has no successor yet, and cleared in the same
	/// frame once the next clone is spawned.
	/// </summary>
	private bool NewPieceFlg;	//次のピースが生成されるフラグ
	/// <summary>
	/// Stops the game-over and time-up branches from requesting results or showing the panel more
	/// than once; PlayExtend clears it again.
	/// </summary>
	private bool GameOverFlg;	//ゲームオーバーのフラグ


	public GameObject PieceObj;
	private GameObject GuideEffect;				//ガイドマス指定していないときの表示
	private float GuideEffectAlpha;				//上記のアルファ値
	private int GuideEffectAlphaR;				//上記のアルファ値の増減をする変数
	private GameObject LastTimeEffect;			//残り時間が少ないときの表示
	private float LastTimeEffectAlpha;			//上記のアルファ値
	private int LastTimeEffectAlphaR;			//上記のアルファ値の増減をする変数

	private RectTransform Line;					//落下指示線
	private GameObject MissionClearDisp;		//ミッションクリアした文字列
	/// <summary>
	/// Number of the newest clone; clones are named "Piece" plus this number.
	/// </summary>
	private int PartsName;						//一意のGameObjectuの名前を付ける用の変数
	/// <summary>
	/// Number of the piece currently falling, set each time PieceSet loads a piece; it equals
	/// PartsName only until the next clone is spawned.
	/// </summary>
	private int tmpPartsName;                   //一個前のGameObjectuの名前

    /// <summary>
    /// Grows by Define.FPS on each unpaused frame; a step happens when it passes Define.DOWNCNT,
    /// and a blocked piece lands when it passes 90.
    /// </summary>
    public float DownCnt;						//ピースの落下速度調整用
	public bool SpeedUpR;
	public bool SpeedUpL;
	public bool UpFlick;

    /// <summary>
    /// Index passed to FieldUpdate.RemoveKanji during a removal effect; it goes up by one per frame
    /// and returns to 0 once the effect ends.
    /// </summary>
    private int RemoveKanjiNum;					//消えた文字数格納用

	private bool isPause;						//ポーズボタンのポップアップを回避する
	private bool isRestartPause;				//ゲームリスタートボタンのポップアップを回避する

    /// <summary>
    /// Returns the number of the active piece, so other code can find it as "Piece" plus this
    /// value.
    /// </summary>
    public int GetTmpPartsName()
    {
        return tmpPartsName;
    }
    // Use this for initialization
    void Start()
	{
        SingletonMonoBehaviour<AdmobManager>.Instance.StopBanner();
        Pauser.FlgReset();

        FieldCommon.FieldUpdate.FieldInit();

        //スマホゲーで重くなるのでここでFPSを30に落とす
        Application.targetFrameRate = 30;

		//フェードアウト時にポーズをしない
		Common.TetojisCore.GamePlayFlg = false;

        SingletonMonoBehaviour<AdmobManager>.Instance.StopBanner();
        // Done before Update starts polling Get_Video_PlayEnd, where 1 sends the scene to results
        // and 2 enables the extension.
        SingletonMonoBehaviour<AdmobManager>.Instance.SetFalse_Video_PlayEnd();

        Field = GameObject.Find("Field").GetComponent<RectTransform>();

		PartsName = 1;
        tmpPartsName = PartsName;
		// Piece first points at the template, which stays in the scene and is cloned for every new
		// piece by its exact name "Piece".
		Piece = GameObject.Find("Piece").GetComponent<RectTransform>();
		PieceImage = Piece.Find("PieceImage").GetComponent<RectTransform>();
		Piece.localScale = new Vector2(1, 1);
		PieceImage.localScale = new Vector2(1, 1);
		spawnPos = new Vector3(Piece.position.x, Piece.position.y, Piece.position.z);
		// Clones are renamed "PieceN", so later GameObject.Find("Piece") calls still return the
		// template and not a clone.
		PieceObj = Instantiate(GameObject.Find("Piece"), spawnPos, Piece.rotation);
		PieceObj.gameObject.name = "Piece1";
		PieceObj.transform.SetParent(GameObject.Find("Image").transform);

		//ピースの文字の表示処理
		PieceObj.transform.Find("PieceImage").Find("Text").GetComponent<PartsKanji>().Init();

		PieceSet("Piece1");
		
		// Piece now refers to Piece1, because PieceSet reassigned it, so this rescales the live
		// clone rather than the template.
		Piece.localScale = new Vector2(1f, 1f);
		PieceImage.localScale = new Vector2(1f, 1f);

		isPause = false;
		isRestartPause = false;

		//延長時間の表示テキスト
		KanjiFormation.PlusTime = GameObject.Find("PlusTime").gameObject.GetComponent<Text>();

		SingletonMonoBehaviour<AudioManager>.Instance.FadeOutBGM(5f);

		NewPieceFlg = false;
		GameOverFlg = false;

		DownCnt = 0.0f;
		SpeedUpR = false;
		SpeedUpL = false;
		UpFlick = false;

        RemoveKanjiNum = 0;

		//ガイドエフェクト用の処理
		GuideEffectAlpha = 0f;
		GuideEffectAlphaR = 1;
		LastTimeEffectAlpha = 0f;
		LastTimeEffectAlphaR = 1;

		// Clears the counters that Update accumulates into, so score, chain, pending time and
		// mission progress start from zero.
		Common.TetojisCore.EffCnt = 0.0f;
		Common.TetojisCore.Score = 0;
		Common.TetojisCore.tmpScore = 0;
		Common.TetojisCore.tmpTime = 0;
		Common.TetojisCore.Chain = 0;
		Common.TetojisCore.isMissonSuccess = false;
		Common.TetojisCore.SuccessKanji.Clear();

		//ミッションを表示するのにint型で来たものをここでキャストする
		if (Common.TetojisCore.PlayMode == Common.PLAYMODE.STAGE)
		{
			// StageGoal arrives as a string; int.Parse throws on non-numeric text. Kind 3 keeps it
			// as text only for display, and kinds 5 to 8 parse it on every check in Update
			// instead.
			switch (Common.TetojisCore.StageGoalKind)
			{
				case 1:
					Common.TetojisCore.NormaScore = int.Parse(Common.TetojisCore.StageGoal);
					break;
				case 2:
					Common.TetojisCore.NormaKanjiKindNum = int.Parse(Common.TetojisCore.StageGoal);
					break;
				case 3:
					break;
			}
		}
		

		// Update uses these objects every frame, so they must exist under these names before play
		// starts.
		Line = GameObject.Find("FallLine").GetComponent<RectTransform>();
		GuideEffect = GameObject.Find("GuideEffect");
		LastTimeEffect = GameObject.Find("LastEffect");
		MissionClearDisp = GameObject.Find("MissionClear");
	}

	/// <summary>
	/// 1つ前のピースの情報をセットする
	/// </summary>
	void PieceSet(string name)
	{
        // Resets KanjiPartsSize to 0 before KanjiPartsUpdate fills the shared part data from this
        // piece's kanji number; IsMove and the fall line read that data afterwards.
        PartsKanji _PiecePartsKanji = GameObject.Find(name).transform.Find("PieceImage").Find("Text").GetComponent<PartsKanji>();
		Common.TetojisCore.KanjiPartsSize = 0;
		Common.TetojisCore.KanjiPartsUpdate(_PiecePartsKanji.GetKanjiNo());

		Piece = GameObject.Find(name).GetComponent<RectTransform>();
		PieceImage = Piece.Find("PieceImage").GetComponent<RectTransform>();

		// Column 4 at rows 11 and 12 is the entry point. If row 11 is empty the piece drops two
		// rows (2 × 108 = 216); if only row 12 is empty it drops one row; if both are full it
		// stays, and Update then sees FieldMap[4, 12] filled and ends the game.
		if (KanjiFormation.FieldMap[4, 11] < 1)
		{
			Piece.localPosition = new Vector2(Piece.localPosition.x, Piece.localPosition.y - 216f);
		}
		else if (KanjiFormation.FieldMap[4, 12] < 1)
		{
			Piece.localPosition = new Vector2(Piece.localPosition.x, Piece.localPosition.y - 108f);
		}

		Piece.localScale = new Vector2(1f, 1f);
		PieceImage.localScale = new Vector2(1f, 1f);
	}
	
	// Update is called once per frame
	public void Update()
	{
		if (Application.platform == RuntimePlatform.Android)				//Android限定
		{
			if (Input.GetKeyUp(KeyCode.Escape) == true)
			{
				// On Android the back key pauses the game.
				Pauser.Pause(false,false, false);
			}
		}


		//動画再生が終わったあとの処理
		if (SingletonMonoBehaviour<AdmobManager>.Instance.Get_Video_PlayEnd() == 1)
		{
			// Video state 1 ends the run: BGM volume is restored from PlayerPrefs and the result
			// scene is loaded. This is checked whether or not GamePlayFlg is set.
			SingletonMonoBehaviour<AudioManager>.Instance.ChangeBGMVolume(PlayerPrefs.GetFloat("BGM_VOLUME_KEY"));
			Common.TetojisCore.GameOver_ResultPreparation();
			SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("08_Result/08_Result", 1f);
		}

		// Everything below runs only while GamePlayFlg is true; Start clears it.
		if (Common.TetojisCore.GamePlayFlg)
		{
			//ミッションを達成しているかのチェック
			if (Common.TetojisCore.PlayMode == Common.PLAYMODE.STAGE && Common.TetojisCore.isMissonSuccess == false)
			{
				// Once isMissonSuccess is true these checks stop. Kind 0 is handled at landing,
				// and kind 3 has no check here. For kinds 5 to 8 the required entry count is 7, 8,
				// 9 or 10, together with the parsed StageGoal score; for example, kind 6 with
				// "3000" needs 8 entries and 3000 points.
				switch (Common.TetojisCore.StageGoalKind)
				{
					//指定スコアに到達したらLevelClear
					case 1:
						if (Common.TetojisCore.Score >= Common.TetojisCore.NormaScore)
						{
							Common.TetojisCore.ChangeColor(MissionClearDisp, 255, 255, 255, 127);
							Common.TetojisCore.isMissonSuccess = true;
						}

						break;

					//指定四字熟語の種類の数を消すと達成
					case 2:
						if (Common.TetojisCore.SuccessKanji.Count >= Common.TetojisCore.NormaKanjiKindNum)
						{
                           	Common.TetojisCore.ChangeColor(MissionClearDisp, 255, 255, 255, 127);
							Common.TetojisCore.isMissonSuccess = true;
						}
						break;
		
					///コンボステージの追加による変更
					case 5:
						if (Common.TetojisCore.SuccessKanji.Count >= 7 && Common.TetojisCore.Score >= int.Parse(Common.TetojisCore.StageGoal))
						{
							Common.TetojisCore.ChangeColor(MissionClearDisp, 255, 255, 255, 127);
							Common.TetojisCore.isMissonSuccess = true;
						}
						break;
					case 6:
						if (Common.TetojisCore.SuccessKanji.Count >= 8 && Common.TetojisCore.Score >= int.Parse(Common.TetojisCore.StageGoal))
						{
							Common.TetojisCore.ChangeColor(MissionClearDisp, 255, 255, 255, 127);
							Common.TetojisCore.isMissonSuccess = true;
						}
						break;
					case 7:
						if (Common.TetojisCore.SuccessKanji.Count >= 9 && Common.TetojisCore.Score >= int.Parse(Common.TetojisCore.StageGoal))
						{
							Common.TetojisCore.ChangeColor(MissionClearDisp, 255, 255, 255, 127);
							Common.TetojisCore.isMissonSuccess = true;
						}
						break;
					case 8:
						if (Common.TetojisCore.SuccessKanji.Count >= 10 && Common.TetojisCore.Score >= int.Parse(Common.TetojisCore.StageGoal))
						{
							Common.TetojisCore.ChangeColor(MissionClearDisp, 255, 255, 255, 127);
							Common.TetojisCore.isMissonSuccess = true;
						}
						break;
				}
			}

			//最初にステージに入ったときのみ落下先が見えるようにする
			if (1 > KanjiFormation.GuidePiece)
			{
				//非表示
				Common.TetojisCore.ChangeColor(GuideEffect, 127, 255, 127, 0);
				// Keeps the guide hidden and parked on the template's position, and restarts its
				// pulse from alpha 0 rising.
				GuideEffect.transform.localPosition = GameObject.Find("Piece").transform.localPosition;
				GuideEffectAlpha = 0;
				GuideEffectAlphaR = 1;
			}

			//一時停止中は落下処理の更新をしない
			if (Pauser.GetPauseFlg() == false && isPause == true)
			{
				// When a pause ends, the Pause panel slides back down once and falling is skipped
				// for that frame; isPause pairs each slide up with exactly one slide down, so the
				// panel does not drift.
				isPause = false;
				RectTransform _Pause = GameObject.Find("Pause").GetComponent<RectTransform>();
				_Pause.localPosition = new Vector3(_Pause.localPosition.x, _Pause.localPosition.y - 1920f, _Pause.localPosition.z);
			}
			else if (Pauser.GetGameRestartFlg() == false && isRestartPause == true)
			{
				// The restart panel shown by PlayExtend is hidden the same way once its pause flag
				// clears.
				isRestartPause = false;
				RectTransform _Restart = GameObject.Find("GameRestart").GetComponent<RectTransform>();
				_Restart.localPosition = new Vector3(_Restart.localPosition.x, _Restart.localPosition.y - 1920f, _Restart.localPosition.z);
			}
			else
			{
				// Falling, landing, spawning and the time effects run only when none of the four
				// Pauser flags is set.
				if (Pauser.GetPauseFlg() == false && Pauser.GetEffPauseFlg() == false && Pauser.GetGameOverPauseFlg() == false && Pauser.GetGameRestartFlg() == false)
				{

					//一つ前のピースのサイズに依存
					Common.TetojisCore.FallLineSizeUpdate(Line);

					DownCnt += Define.FPS;
					KanjiFormation.PlusTimerDisp();

					//ガイドエフェクト用処理
					if (0 < KanjiFormation.GuidePiece)
					{
						// Triangle pulse: alpha rises by 5 per frame from 0, passes 254 at 255
						// after 51 frames and reverses, then reverses again below 1, giving about
						// 102 frames per cycle.
						GuideEffectAlpha += GuideEffectAlphaR * 5;
						if (1.0f > GuideEffectAlpha || 254.0f < GuideEffectAlpha)
						{
							GuideEffectAlphaR *= -1;
						}

						Common.TetojisCore.ChangeColor(GuideEffect, 127, 255, 127, GuideEffectAlpha);
					}

					//フィールドの下から上に
					if (1 < Common.TetojisCore.ArrayY && IsMove() == true)
					{

						// The piece falls only while ArrayY > 1 and IsMove finds room. The ArrayY
						// test runs first, so IsMove never reads a row below index 1. Each step
						// lowers ArrayY by one and the piece by one 108-unit row.
						if (DownCnt > Define.DOWNCNT)
						{
							DownCnt = 0;
							Common.TetojisCore.ArrayY--;
							Piece.localPosition = new Vector2(Piece.localPosition.x, Piece.localPosition.y - 108f);

							//ガイドを表示する
							if (1 > KanjiFormation.GuidePiece)
							{
								//落下先線 ガイド文字の表示
								//KanjiGuideのSearch(自身が出力した四字熟語の欠損状態を計算している
								 KanjiGuide.UnionKanjiGuide.Search(Common.TetojisCore.KanjiPartsNo);
							}
						}

						Line.localPosition = new Vector3(Piece.localPosition.x - 108.0f, Line.localPosition.y, Line.localPosition.z);
					}
					//フィールドに重なったら落ちてくるピースを止める
					//ガイドを非表示にする
					else if (DownCnt > 90.0f)
					{
						//ミッション 文字を撃破する
						if (Common.TetojisCore.PlayMode == Common.PLAYMODE.STAGE &&
							Common.TetojisCore.isMissonSuccess == false &&
							Common.TetojisCore.StageGoalKind == 0)
						{
							// Mission kind 0 counts as cleared on the first landing in stage mode.
							Common.TetojisCore.ChangeColor(MissionClearDisp, 255, 255, 255, 127);
							Common.TetojisCore.isMissonSuccess = true;
						}
						// A blocked piece waits until DownCnt passes 90. Below 65 the counter is
						// raised to 65, so the delay after blocking is at most the frames needed
						// to add 25 more.
						DownCnt = 0;
						Line.localPosition = new Vector3(Piece.localPosition.x - 108.0f, Line.localPosition.y, Line.localPosition.z);

						//ガイドを非表示にする
						if (0 < KanjiFormation.GuidePiece)
						{
							Common.TetojisCore.ChangeColor(GuideEffect, 127, 255, 127, 0);
							GuideEffect.transform.localPosition = GameObject.Find("Piece").transform.localPosition;
						}
						GuideEffectAlpha = 0f;
						GuideEffectAlphaR = 1;

						KanjiFormation.GuidePiece = 0;

						// Recolors the landed piece, which is still named by tmpPartsName at this
						// point.
						Common.TetojisCore.ChangeColor(GameObject.Find("Piece" + tmpPartsName).transform.Find("PieceImage").gameObject, 240, 240, 240, 255);

						SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("landing", 0f);	//着地の音声

						// PartsName - 1 names the falling piece once its successor clone exists;
						// for example, Piece3 landing while Piece4 waits gives 3. The field is
						// updated before the kanji search so the search sees the landed piece.
						FieldUpdate.Update(PartsName - 1, Common.TetojisCore.ArrayX, Common.TetojisCore.ArrayY);
						FieldUpdate.Kanji_Search(Common.TetojisCore.KanjiPartsNo, Common.TetojisCore.ArrayX, Common.TetojisCore.ArrayY);

						// Makes the waiting clone the active piece and loads its parts. Setting
						// tmpPartsName equal to PartsName then allows the next spawn.
						PieceSet("Piece" + PartsName);
						tmpPartsName = PartsName;
					}
					else if (65.0f > DownCnt)
					{
						// Raises a low counter so the landing delay after blocking stays bounded.
						DownCnt = 65.0f;
					}

                    //表示上の矩形の当たり判定
					if (11 >= Common.TetojisCore.ArrayY && NewPieceFlg == false && tmpPartsName == PartsName)
					{
						// Spawns a successor once the active piece reaches row 11 or below and no
						// successor exists yet. This branch heads the chain, so the game-over and
						// time checks are skipped in that frame.
						NewPieceFlg = true;
					}
					//ゲームオーバー
					else if (0 < KanjiFormation.FieldMap[4, 12])
					{
						// A filled entry cell at FieldMap[4, 12] ends the run; GameOverFlg ensures
						// the result scene is requested once.
						if (GameOverFlg == false)
						{
							GameOverFlg = true;

							Common.TetojisCore.GameOver_ResultPreparation();
							SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("08_Result/08_Result", 1f);
						}
					}
					else if (0 >= Common.TetojisCore.TimeCnt)
					{
						if (GameOverFlg == false)
						{
						// PlayExtend runs on video state 2 and leaves that state unchanged. If it
						// is still 2 when time runs out, the run ends instead of offering the
						// game-over panel.
						GameOverFlg = true;
//延長時間
							if( SingletonMonoBehaviour<AdmobManager>.Instance.Get_Video_PlayEnd() == 2)
							{
							Common.TetojisCore.GameOver_ResultPreparation();
							SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("08_Result/08_Result", 1f);
							}
							else
							{
							// ゲーム時間がゼロになったらゲームオーバーの詳細を作る
							// 多重延長判定用に残り時間を再度ゼロへ
                             Common.TetojisCore.TimeCnt = 0;
							// The game-over panel is shown by sliding it up 1920 units and drawing
							// it on top, and the game is paused. PlayExtend slides it back down by
							// the same amount.
							RectTransform _GameOver = GameObject.Find("GameOver").GetComponent<RectTransform>();
							_GameOver.localPosition = new Vector3(_GameOver.localPosition.x, _GameOver.localPosition.y + 1920f, _GameOver.localPosition.z);
							_GameOver.SetAsLastSibling();
							Pauser.Pause(false, true, false);
							}

						}
					}
					//止まった後に残り時間が10秒以内になったら赤く光らせる
					else if (Common.TetojisCore.TimeCnt <= 10.0f)
					{
						// In the last 10 seconds the BGM pitch rises and the red overlay pulses by
						// 10 per frame: it reverses at 260 after 26 frames and again below 1.
						SingletonMonoBehaviour<AudioManager>.Instance.PitchChangeBGM(1.15f);
						LastTimeEffectAlpha += LastTimeEffectAlphaR * 10;
						if (1.0f > LastTimeEffectAlpha || 254.0f < LastTimeEffectAlpha)
						{
							LastTimeEffectAlphaR *= -1;
						}

						Common.TetojisCore.ChangeColor(LastTimeEffect, 256, 127, 127, LastTimeEffectAlpha);
					}
					else if (Common.TetojisCore.TimeCnt > 10.0f)
					{
						// Above 10 seconds the pitch and the overlay are reset on every frame.
						SingletonMonoBehaviour<AudioManager>.Instance.PitchChangeBGM(1f);
						LastTimeEffectAlpha = 0.0f;
						LastTimeEffectAlphaR = 1;

						Common.TetojisCore.ChangeColor(LastTimeEffect, 256, 127, 127, LastTimeEffectAlpha);
					}

					//枠外にピースを移動したら次のピースが出てくる
					if (NewPieceFlg == true)
					{
						// Clones the template at spawnPos as the next waiting piece and
						// initialises its text before it is used.
						PartsName++;
						PieceObj = Instantiate(GameObject.Find("Piece"), spawnPos, Piece.rotation);
						PieceObj.gameObject.name = "Piece" + PartsName;
						PieceObj.transform.SetParent(GameObject.Find("Image").transform);
						//ピースの文字の表示処理
						PieceObj.transform.Find("PieceImage").Find("Text").GetComponent<PartsKanji>().Init();
						Piece2 = PieceObj.GetComponent<RectTransform>();

						Piece2.localScale = new Vector2(1.0f, 1.0f);

						NewPieceFlg = false;
					}
				}
				else if (Pauser.GetPauseFlg() == true && isPause == false)
				{
					// Shows the Pause panel once per pause by sliding it up 1920 units;
					// SetAsLastSibling draws it above its siblings.
					isPause = true;
					RectTransform _Pause = GameObject.Find("Pause").GetComponent<RectTransform>();
					_Pause.localPosition = new Vector3(_Pause.localPosition.x, _Pause.localPosition.y + 1920f, _Pause.localPosition.z);
					_Pause.SetAsLastSibling();
				}
			}

			if (Pauser.GetGameOverPauseFlg() == true && GameOverFlg == true)
			{
				// The extension applies only while the game-over pause and GameOverFlg are both
				// set and the video state reports 2.
				if ( SingletonMonoBehaviour<AdmobManager>.Instance.Get_Video_PlayEnd() == 2) {
                PlayExtend();
				}
			}

			//エフェクトが終了したら
			//スコアの反映等を行う
			if (KanjiFormation.RemoveFlg == true)
			{
				// EffCnt accumulates during the removal effect. Once it passes 5, RemoveKanji is
				// called every frame with a rising index until RemoveFlg clears.
				Common.TetojisCore.EffCnt += Define.FPS;

				if (5f < Common.TetojisCore.EffCnt)
				{
					FieldUpdate.RemoveKanji(RemoveKanjiNum);
					RemoveKanjiNum++;
				}
			}
			else
			{

				// Runs on every frame with no removal in progress. tmpScore and tmpTime are zeroed
				// right after, so a pending result is applied once; for example, tmpScore 100 with
				// Chain 3 adds 300.
				Common.TetojisCore.Score += Common.TetojisCore.tmpScore * Common.TetojisCore.Chain;

				if (0 < Common.TetojisCore.tmpTime)
				{
					//残り秒数に最大60秒までしか加算できないようにする
					if (Common.TetojisCore.tmpTime > 60)
					{
						// Caps a single time bonus at 60 seconds, so a pending 75 adds 60.
						Common.TetojisCore.tmpTime = 60;
					}

					KanjiFormation.PlusTimer(Common.TetojisCore.tmpTime);
				}

				Common.TetojisCore.tmpScore = 0;
				Common.TetojisCore.tmpTime = 0;

				//ステージモードでベストチェインを取っていたら反映させる
				if (Common.TetojisCore.PlayMode == Common.PLAYMODE.STAGE && PlayerPrefs.GetInt("MaxChain") < Common.TetojisCore.Chain)
				{
					// GetInt returns 0 when MaxChain has never been saved, so the first positive
					// chain is stored.
					PlayerPrefs.SetInt("MaxChain", Common.TetojisCore.Chain);
				}

				Common.TetojisCore.Chain = 0;

                // Resets the removal index so the next effect starts from its first entry.
                RemoveKanjiNum = 0;
			}

			if (KanjiFormation.DownFlg == true)
			{
				// Lets FieldUpdate drop field contents while KanjiFormation.DownFlg is set.
				FieldUpdate.PieceDown();
			}
		}
	}

	/// <summary>
	/// ピースが先端の場合下を判定し、自身の左右にあるマスを判定する
	/// </summary>
	/// <returns></returns>
	public bool IsMove()
	{
		// Sizes 0 and 2 are treated as two columns wide, so both ArrayX and ArrayX + 1 must be
		// empty (below 1) one row down; other sizes test only ArrayX. For example, size 2 at (3,
		// 5) checks (3, 4) and (4, 4).
		switch (Common.TetojisCore.KanjiPartsSize)
		{
			case 0:
				if (KanjiFormation.FieldMap[Common.TetojisCore.ArrayX, Common.TetojisCore.ArrayY - 1] < 1 && KanjiFormation.FieldMap[Common.TetojisCore.ArrayX + 1, Common.TetojisCore.ArrayY - 1] < 1)
				{
					return true;
				}
				break;
			case 2:
				if (KanjiFormation.FieldMap[Common.TetojisCore.ArrayX, Common.TetojisCore.ArrayY - 1] < 1 && KanjiFormation.FieldMap[Common.TetojisCore.ArrayX + 1, Common.TetojisCore.ArrayY - 1] < 1)
				{
					return true;
				}
				break;
			default:
				if (KanjiFormation.FieldMap[Common.TetojisCore.ArrayX, Common.TetojisCore.ArrayY - 1] < 1)
				{
					return true;
				}
				break;
		}

		return false;
	}

	private bool IsMoveL()
	{
		// Sizes 0 and 1 are treated as two rows tall: the column to the left must be empty at
		// ArrayY and ArrayY + 1. ArrayY < 12 keeps ArrayY + 1 at 12 or below; other sizes check
		// one cell.
		switch (Common.TetojisCore.KanjiPartsSize)
		{
			case 0:
			case 1:
				if (Common.TetojisCore.ArrayY < 12 && KanjiFormation.FieldMap[Common.TetojisCore.ArrayX - 1, Common.TetojisCore.ArrayY] < 1 && KanjiFormation.FieldMap[Common.TetojisCore.ArrayX - 1, Common.TetojisCore.ArrayY + 1] < 1)
				{
					return true;
				}
				break;
			default:
				if (KanjiFormation.FieldMap[Common.TetojisCore.ArrayX - 1, Common.TetojisCore.ArrayY] < 1)
				{
					return true;
				}
				break;
		}

		return false;
	}

	private bool IsMoveR()
	{
		// Width decides which column is tested. Sizes 0 and 2 look at ArrayX + 2 and require it to
		// be below 9; sizes 1 and 3 look at ArrayX + 1. Any size above 3 returns false.
		switch (Common.TetojisCore.KanjiPartsSize)
		{
			case 0:
				if (Common.TetojisCore.ArrayY < 12 && Common.TetojisCore.ArrayX + 2 < 9 && KanjiFormation.FieldMap[Common.TetojisCore.ArrayX + 2, Common.TetojisCore.ArrayY] < 1 && KanjiFormation.FieldMap[Common.TetojisCore.ArrayX + 2, Common.TetojisCore.ArrayY + 1] < 1)
				{
					return true;
				}
				break;
			case 1:
				if (Common.TetojisCore.ArrayY < 12 && KanjiFormation.FieldMap[Common.TetojisCore.ArrayX + 1, Common.TetojisCore.ArrayY] < 1 && KanjiFormation.FieldMap[Common.TetojisCore.ArrayX + 1, Common.TetojisCore.ArrayY + 1] < 1)
				{
					return true;
				}
				break;
			case 2:
				if (Common.TetojisCore.ArrayX + 2 < 9 && KanjiFormation.FieldMap[Common.TetojisCore.ArrayX + 2, Common.TetojisCore.ArrayY] < 1)
				{
					return true;
				}
				break;
			case 3:
				if (KanjiFormation.FieldMap[Common.TetojisCore.ArrayX + 1, Common.TetojisCore.ArrayY] < 1)
				{
					return true;
				}
				break;
		}

		return false;
	}

	/// <summary>
	/// ゲーム延長
	/// </summary>
	private void PlayExtend()
	{
		// Order matters here. The game-over pause is resumed, 60 seconds are granted, and a
		// restart pause is set. isRestartPause makes Update slide the restart panel away once that
		// pause ends, and clearing GameOverFlg lets a later time-up trigger again.
		SingletonMonoBehaviour<AudioManager>.Instance.ChangeBGMVolume(PlayerPrefs.GetFloat("BGM_VOLUME_KEY"));
		Pauser.Resume(false, true, false);
		Common.TetojisCore.TimeCnt = 60.0f;
		Pauser.Pause(false, false, true);
		isRestartPause = true;
		GameOverFlg = false;
		RectTransform _GameOver = GameObject.Find("GameOver").GetComponent<RectTransform>();
		// Hides the game-over panel and shows the restart panel, moving each by 1920 units to
		// match the slides that show and hide them in Update.
		_GameOver.localPosition = new Vector3(_GameOver.localPosition.x, _GameOver.localPosition.y - 1920f, _GameOver.localPosition.z);
		RectTransform _GameRestart = GameObject.Find("GameRestart").GetComponent<RectTransform>();
		_GameRestart.localPosition = new Vector3(_GameRestart.localPosition.x, _GameRestart.localPosition.y + 1920f, _GameRestart.localPosition.z);
		_GameRestart.SetAsLastSibling();
	}
}
