/*
 * Shows the round's new kanji and the experience gauge on the result screen. Start lays out one
 * copied piece per kanji and adds 3 experience per kanji. It then settles all level-ups at once
 * into TetojisCore and PlayerPrefs. Once OkButton sets ExpPlusFlg, Update replays the same climb
 * on the slider and shows an effect at each rollover.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Result_ExpGage : MonoBehaviour
{
	private const int GageMax = 438;

	private Slider slider;
	private int expCnt;
	private int exp;
	private int tmpExp;
	private int nowExp;
	private int maxExp;
	public bool ExpPlusFlg;
	
	private GameObject PieceObj;
	private RectTransform Piece;
	Text txt;
	GameObject levelUp;
	public GameObject levelUpTmp;
	public Result_ExpGage()
	{
	}
	
	void Start()
	{
		if(Common.TetojisCore.isMissonSuccess || Common.TetojisCore.PlayMode == 0)
		{
			Piece = GameObject.Find("Piece").GetComponent<RectTransform>();
			Vector3 startObjVector
				= new Vector3(Piece.position.x, Piece.position.y, Piece.position.z);
				
			int tmpcnt = 0;
			//新規取得漢字分ループ
			for(int i=0; i<Common.TetojisCore.NewSuccessKanji.Length;i++)
			{
				//3桁文字以上なら改行し、次段からピース生成
				if(3 < tmpcnt)
				{
					// Each row holds four pieces 216 units apart. With six kanji, pieces 0 to 3
					// sit at x offsets 0, 216, 432 and 648, and pieces 4 and 5 start again at 0
					// one row lower.
					startObjVector.y -= 216;
					tmpcnt = 0;
				}
				Vector3 itemVector = startObjVector;
				itemVector.x = startObjVector.x + tmpcnt * 216;
				//取得した新規漢字を表示
				PieceObj = Instantiate(GameObject.Find("Piece")
					, itemVector
					, Piece.rotation);
				PieceObj.name = "Piece" + i.ToString();
				PieceObj.transform.SetParent(GameObject.Find("NewKanji").transform);
				txt = PieceObj.transform.Find("PieceImage").transform.Find("Text").GetComponent<Text>();
				txt.text = Common.TetojisCore.NewSuccessKanji[i].ToString();
				tmpcnt ++;
			}
			this.tmpExp = this.exp = Common.TetojisCore.NowEXP;
			this.nowExp = Common.TetojisCore.NowEXP + Common.TetojisCore.NewSuccessKanji.Length * 3;
			Common.TetojisCore.NowEXP = nowExp;
			this.maxExp = Common.TetojisCore.MaxEXP;
			this.expCnt = 1;

			// Counts exp up past NowEXP. When NowEXP has reached MaxEXP, it drops by MaxEXP,
			// MaxEXP grows by a truncated 10%, Level rises, and counting restarts from 0. For
			// example, NowEXP 25 with MaxEXP 20 leaves NowEXP 5 and MaxEXP 22, and the loop ends
			// by saving 5.
			while (0 < this.expCnt)
			{
				if (Common.TetojisCore.NowEXP >= this.exp)
				{
					++this.exp;
				}
				else if (Common.TetojisCore.MaxEXP <= Common.TetojisCore.NowEXP)
				{
					this.exp = 0;
					Common.TetojisCore.NowEXP = Common.TetojisCore.NowEXP - Common.TetojisCore.MaxEXP;
					PlayerPrefs.SetInt("NowEXP", Common.TetojisCore.NowEXP);
					if (0 > Common.TetojisCore.NowEXP)
					{
						Common.TetojisCore.NowEXP = 0;
					}
					Common.TetojisCore.MaxEXP = (int)(Common.TetojisCore.MaxEXP * 1.1f);
					int level = PlayerPrefs.GetInt("Level") + 1;
					PlayerPrefs.SetInt("Level", level);
				}
				else
				{
					PlayerPrefs.SetInt("NowEXP", Common.TetojisCore.NowEXP);
					this.expCnt = 0;
				}
			}
			
			this.slider = this.GetComponent<Slider>();
			// The slider starts at the old maximum and value, while nowExp keeps the full total,
			// so Update can animate the gain.
			this.slider.maxValue = this.maxExp;
			this.exp = tmpExp;
		}
	}
	
	void Update()
	{
		if (!this.ExpPlusFlg)
		{
			return;
		}

		// expCnt is set to 0 and then back to 1 every frame, so this block runs on every frame
		// after the first flagged one. Each time, exp rises by 1 toward nowExp, and a rollover
		// resets exp to 0 and calls LevelUpDisp.
		if (0 < this.expCnt)
		{
			if (this.nowExp > this.exp)
			{
				++this.exp;
			}
			else if (this.maxExp <= this.nowExp)
			{
				this.exp = 0;
				this.LevelUpDisp();
				//経験値上昇時の音
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("kanji_new");
				this.nowExp = this.nowExp - this.maxExp;
				if (0 > this.nowExp)
				{
					this.nowExp = 0;
				}
				this.maxExp = (int) (this.maxExp * 1.1f);
			}
			this.expCnt = 0;

			//経験値増加SEが終わり次第元の音量に戻す
			if (!SingletonMonoBehaviour<AudioManager>.Instance.IsPlaySE())
			{
				SingletonMonoBehaviour<AudioManager>.Instance.ChangeBGMVolume(PlayerPrefs.GetFloat("BGM_VOLUME_KEY"));
			}
		}
		this.expCnt++;

		if (this.slider != null)
		{
			this.slider.maxValue = this.maxExp;
			this.slider.value = Mathf.Clamp(this.exp, this.slider.minValue, this.slider.maxValue);
		}
		else
		{
			this.slider = this.GetComponent<Slider>();
			this.slider.maxValue = this.maxExp;
			this.slider.value = Mathf.Clamp(this.exp, this.slider.minValue, this.slider.maxValue);
		}
	}

	private void LevelUpDisp()
	{
		// The previous effect is destroyed so only the latest shows. The new one is doubled in
		// scale and placed 500 units above the gauge's localPosition.
		if(levelUp != null)
		{
			Destroy(levelUp);
		}
		levelUp = Instantiate(levelUpTmp,new Vector2(540, 1280),Quaternion.identity);
		levelUp.transform.localScale = new Vector2(2, 2);
		levelUp.transform.SetParent(this.gameObject.transform);
		levelUp.transform.localPosition = new Vector2(this.gameObject.transform.localPosition.x,this.gameObject.transform.localPosition.y + 500);
	}
}
