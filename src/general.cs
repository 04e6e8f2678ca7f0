/*
 * Keeps the shared state of a run on the general component: play_data for values that last one
 * session and save_data for settings and records. It also supplies helpers the other components
 * call: localized strings, menu sprite loading, numbers drawn as digit images, medal lookup and
 * the rewarded ad. Update copies the horizontal stick into pdata each frame. sound reads the
 * volumes from save1, and iap_controler writes the price into pdata and the purchase into save1,
 * so both share this one object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

//==========================================================
//タイトルの状態
//==========================================================
public enum titlemode { TITLE, HOWTO1, HOWTO2, HOWTO3, HOWTO4, HOWTO_CONT1, HOWTO_CONT2, GO_TO_PLAY }
//ステージ (push_play_start の 0-3 の順)
public enum stagename { kanagawa, moonlight, redfuji, night }
public enum playmode { TITLE, PLAY1 }

//プレイ中のデータ
public class play_data
{
	public int		cnt;
	public bool		flg_fade;
	public Color	menu_back_color;
	public bool		title_menu_renew;
	public string	iap_price1 = "";
	public float	cont_lr;
	public float	cont_lr_analog;
	public stagename stage;
	/// <summary>
	/// mode_next starts at TITLE and stays there until a play is started.
	/// </summary>
	public playmode	mode_next = playmode.TITLE;
}

//プレイヤーの設定と記録
public class save_data
{
	public bool		fullversion;
	public int		character;
	/// <summary>
	/// The index of the card the menu starts on; in the tests it moves between 0 and 7.
	/// </summary>
	public int		menu_pic = 4;
	/// <summary>
	/// hiscore and play_count hold one slot per stagename value, indexed by (int)stage.
	/// </summary>
	public int[]	hiscore = new int[4];
	public int[]	play_count = new int[4];
	public bool[]	character_open = new bool[5];
	public bool[]	check_howto = new bool[4];
	/// <summary>
	/// Volumes run from 0 to 3, and sound divides them by 3 to get the source volume.
	/// </summary>
	public int		volume_se = 3;
	public int		volume_bgm = 3;
	public bool		review_dialog;
}

public class general : MonoBehaviour
{
	public float	CAMERA_HEIGHT = 568.0f;
	public float	FRAMERATE = 60.0f;
	public string	THIS_APP_VERSION = "1.0.0";

	public play_data pdata = new play_data();
	public save_data save1 = new save_data();

	//メダルの得点 (ステージ毎に銅・銀・金)
	int[,] medal_score = new int[4, 3] { { 3000, 6000, 10000 }, { 4000, 8000, 12000 }, { 5000, 10000, 15000 }, { 6000, 12000, 18000 } };
	/// <summary>
	/// Index 0 is "no medal" and 1 to 3 are bronze to gold, so the rank your_medal counts (0 to 3)
	/// indexes this array directly.
	/// </summary>
	string[] medal_name = new string[4] { "medal_none", "medal_bronze", "medal_silver", "medal_gold" };

	//数字１桁の幅
	const float NUMBER_WIDTH = 40.0f;

	//==========================================================
	void Update()
	{
		//コントローラ左右方向
		pdata.cont_lr = Input.GetAxisRaw("Horizontal");
		// GetAxisRaw gives only the sign of the stick, while GetAxis keeps its analog value.
		pdata.cont_lr_analog = Input.GetAxis("Horizontal");
	}
	//==========================================================
	//from から to までの degree の位置
	public Vector3 midpos(Vector3 from, Vector3 to, float degree)
	{
		// A degree of 0 gives from and 1 gives to; the value is not clamped, so values outside
		// 0..1 extrapolate past the ends.
		return from + (to - from) * degree;
	}
	//端末の言語の文字列
	public string string_localize(string ja, string en, string zh_tw, string zh_cn, string ko, string fr)
	{
		switch (Application.systemLanguage)
		{
		case SystemLanguage.Japanese:			return ja;
		case SystemLanguage.ChineseTraditional:	return zh_tw;
		case SystemLanguage.ChineseSimplified:	return zh_cn;
		case SystemLanguage.Korean:				return ko;
		case SystemLanguage.French:				return fr;
		}
		// Every other language, such as German, falls back to English.
		return en;
	}
	//メニュー画像 (シート1か2)
	public Sprite sprite_menu(int sheet, string name)
	{
		// For example, sprite_menu(1, "medal_gold") loads "menu1/medal_gold".
		return Resources.Load<Sprite>("menu" + sheet + "/" + name);
	}
	//数字の表示 (１桁ずつ画像を並べる)
	public void set_pf_number_ui(int number, GameObject obj, Color color, bool center)
	{
		string digits = number.ToString();
		// When centered, the digits are spread around x = 0. For 6500: left = -(4-1)*40/2 = -60,
		// so the digits sit at -60, -20, 20 and 60. Otherwise the first digit sits at 0.
		float left = center ? -(digits.Length - 1) * NUMBER_WIDTH / 2.0f : 0.0f;
		for (int i = 0; i < digits.Length; i++)
		{
			// Each call adds new digit children; digits already under obj are not removed here.
			GameObject digit = new GameObject("number" + digits[i]);
			digit.transform.SetParent(obj.transform);
			digit.transform.localPosition = new Vector3(left + i * NUMBER_WIDTH, 0.0f, 0.0f);
			Image img = digit.AddComponent<Image>();
			img.sprite = sprite_menu(1, "number" + digits[i]);
			img.color = color;
		}
	}
	//得点のメダル
	public Sprite your_medal(stagename stage, int score)
	{
		int rank = 0;
		// rank counts how many thresholds the score reaches, capped at 3. Kanagawa 6500 passes
		// 3000 and 6000 but not 10000, giving rank 2 (silver). Moonlight 12000 passes 4000, 8000
		// and 12000, giving rank 3 (gold).
		while (rank < 3 && score >= medal_score[(int)stage, rank])
		{
			rank++;
		}
		return sprite_menu(1, medal_name[rank]);
	}
	//==========================================================
	//広告を見るとキャラクターが１回使える
	public void show_unity_ads()
	{
		// The outcome comes back through ads_result.
		Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = ads_result });
	}
	void ads_result(ShowResult result)
	{
		//最後まで見た場合のみ
		if (result != ShowResult.Finished)	return;

		// Opens the character that is selected now and raises title_menu_renew, the same flag that
		// ProcessPurchase sets.
		save1.character_open[save1.character] = true;
		pdata.title_menu_renew = true;
	}
}
