/*
 * Runs the title menu: a horizontal strip of eight picture cards chosen by save1.menu_pic, where
 * cards 0–3 hold the developer, settings, upgrade and character panels and cards 4–7 are the four
 * stages. Start finds the shared components on "main_controler" and builds the scene: background
 * colour, clouds, high-score numbers, localized how-to text and medals. Update then calls
 * framework at a fixed tick rate, and framework drives a state machine held in `mode`. The public
 * push_* button handlers only change mode or save data and reset pdata.cnt, and the next tick does
 * the entry work when cnt is 1. Leaving for play, GO_TO_PLAY zooms the camera in, deactivates this
 * object and sets pdata.mode_next.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class title : MonoBehaviour 
{
	[SerializeField] private GameObject root;
	[SerializeField] private Canvas canvas1;
	[SerializeField] private GameObject logo;
	[SerializeField] private GameObject scroll_root;
	[SerializeField] private GameObject img_se;
	[SerializeField] private GameObject img_bgm;
	[SerializeField] private GameObject pic1;
	[SerializeField] private GameObject pic2;
	[SerializeField] private GameObject pic3;
	[SerializeField] private GameObject pic4;
	[SerializeField] private GameObject pic5;
	[SerializeField] private GameObject pic6;
	[SerializeField] private GameObject pic7;
	[SerializeField] private GameObject pic8;
	[SerializeField] private GameObject pic_text;
	[SerializeField] private GameObject cha_img;
	[SerializeField] private GameObject btn_howto;
	[SerializeField] private GameObject eff_howto;
	[SerializeField] private GameObject img_sc1;
	[SerializeField] private GameObject img_sc2;
	[SerializeField] private GameObject howto1;
	[SerializeField] private GameObject howto2;
	[SerializeField] private GameObject howto3;
	[SerializeField] private GameObject howto4;
	[SerializeField] private GameObject howto_cont1;
	[SerializeField] private GameObject howto_cont2;
	[SerializeField] private Text howto_txt1;
	[SerializeField] private Text howto_txt2;
	[SerializeField] private Text howto_txt3;
	[SerializeField] private Text howto_txt4;
	[SerializeField] private Text howto_txt5;
	[SerializeField] private Text howto_txt6;
	[SerializeField] private Text howto_txt7;
	[SerializeField] private Text howto_txt8;
	[SerializeField] private Text howto_txt9;
	[SerializeField] private Text howto_txt10;
	[SerializeField] private Text howto_txt11;
	[SerializeField] private Text howto_txt12;
	[SerializeField] private Text howto_txt13;
	[SerializeField] private Text howto_txt14;
	[SerializeField] private Text howto_txt15;
	[SerializeField] private GameObject meadal_kanagawa;
	[SerializeField] private GameObject meadal_moon;
	[SerializeField] private GameObject meadal_redfuji;
	[SerializeField] private GameObject meadal_dannoura;
	[SerializeField] private GameObject btn_ads;
	[SerializeField] private GameObject btn_payment;
	[SerializeField] private GameObject btn_restore;
	[SerializeField] private GameObject img_purchased;
	[SerializeField] private Text text_payment;
	[SerializeField] private Text text_restore;
	[SerializeField] private Text text_purchased;
	[SerializeField] private Text text_upgrade;
	[SerializeField] private GameObject img_lock1;
	[SerializeField] private GameObject img_lock2;
	[SerializeField] private GameObject img_lock3;
	[SerializeField] private GameObject img_lock4;
	[SerializeField] private GameObject btn_debug;
    [SerializeField] private GameObject img_touch;
    [SerializeField] private GameObject btn_trial2;
    [SerializeField] private Text text_trial2;
    [SerializeField] private GameObject text_trial_under;


	/// <summary>
	/// References to components on the "main_controler" object, all fetched in Start; every other
	/// method uses them, so none can run before Start.
	/// </summary>
	sound 			sound1;
	general 		general1;
	anim_cont 		anim_cont1;
	iap_controler	iap_cont1;
	/// <summary>
	/// Seconds accumulated since the last framework tick; Update drains it in steps of 1/FRAMERATE.
	/// </summary>
	float time1;
	/// <summary>
	/// Each mode change in this class also resets pdata.cnt to 0, because every case in framework
	/// does its entry work only when cnt reaches 1.
	/// </summary>
	titlemode mode = titlemode.TITLE;
	GameObject camera_title;

	/// <summary>
	/// Four high-score number widgets, one per stage card (pic5..pic8), made in Start and destroyed
	/// in OnDestroy.
	/// </summary>
	GameObject[] hiscore;

	//スクロールするカットの座標
	float[] picpos_x = new float[8] { 1760.0f, 1320.0f, 880.0f, 440.0f, 0.0f, -440.0f, -880.0f, -1320.0f };

	/// <summary>
	/// Ticks left before stick input may scroll again; scroll_check sets it to 16 after each step
	/// and counts it down by one per tick.
	/// </summary>
	int 	pic_scr_cnt;
	/// <summary>
	/// Starts true and is cleared by the first scroll, so sc_mark_fadeout fades the scroll marks
	/// only once.
	/// </summary>
	bool	sc_mark_disp_on;
    /// <summary>
    /// Set the first time card 3 is sized, so the finger hint animation is started only once per
    /// lifetime of this component.
    /// </summary>
    bool    flg_img_touch;

	//==========================================================
	//スタート
	//==========================================================
	void Start()
    {
		// Start throws if "main_controler" or any of these components is missing, since each later
		// line dereferences them.
		sound1 = GameObject.Find("main_controler").GetComponent<sound>();
		general1 = GameObject.Find("main_controler").GetComponent<general>();
		anim_cont1 = GameObject.Find("main_controler").GetComponent<anim_cont>();
		iap_cont1 = GameObject.Find("main_controler").GetComponent<iap_controler>();
		camera_title = GameObject.Find("camera_title");

		// The camera starts at full height; the GO_TO_PLAY case shrinks this size every tick to
		// zoom in.
		camera_title.GetComponent<Camera>().orthographicSize = general1.CAMERA_HEIGHT;

		// Buttons stay disabled until the TITLE case has run more than 40 ticks.
		canvas1.GetComponent<CanvasGroup>().interactable = false;
		pic_scr_cnt = 0;
        flg_img_touch = false;

        // Resetting cnt means the first tick sees cnt == 1 in TITLE mode and hides every how-to
        // panel.
        general1.pdata.cnt=0;
		general1.pdata.flg_fade = false;
		////////////////////////////////////////////////////////////////
		//プレイヤーキャラ
		if(!general1.save1.fullversion)
		{
			// Without the full version, the character choice is reset to the first character on
			// every entry to the menu.
			general1.save1.character = 0;
		}
		//SE音量
		disp_volume();

		//プレイヤーキャラ
		disp_character();

		//メニュー写真の設定
		pic_change();
		// The same sizing call framework makes each tick, here with degree 1.0 instead of 0.1.
		pic_size_change(1.0f);

		//スクロールを設定
		scroll_root.transform.localPosition = new Vector3(picpos_x[general1.save1.menu_pic], 0.0f, 0.0f);
		//ロゴ
		logo.GetComponent<SpriteRenderer>().sprite = general1.sprite_menu(2, general1.string_localize("logo_jp", "logo_en", "logo_en", "logo_en", "logo_en", "logo_en"));
		// The two scroll marks move and scale toward fixed targets over 1.2 s and restart forever
		// (loop count -1); sc1 has a negative x scale, so it is the mirror of sc2. They stay until
		// sc_mark_fadeout sets their alpha to 0.
		img_sc1.transform.DOMove(new Vector3(-264.0f, 0.0f, 0.0f), 1.2f).SetLoops(-1);
		img_sc1.transform.DOScale(new Vector3(-0.9f, 0.9f, 1.0f), 1.2f).SetLoops(-1);
		img_sc2.transform.DOMove(new Vector3( 264.0f, 0.0f, 0.0f), 1.2f).SetLoops(-1);
		img_sc2.transform.DOScale(new Vector3( 0.9f, 0.9f, 1.0f), 1.2f).SetLoops(-1);

		//バラの印表示
		sc_mark_disp_on = true;

		////////////////////////////////////////////////////////////////
		//背景色
		switch (Random.Range(0, 5))
		{
		// Random.Range with int arguments excludes the upper bound, so the result is 0..4 and one
		// of these five cases is always taken.
		case 0:		general1.pdata.menu_back_color = new Color(0.35f, 0.50f, 0.5f, 1.0f);	break;//#59807f
		case 1:		general1.pdata.menu_back_color = new Color(0.45703125f, 0.59765625f, 0.26953125f, 1.0f);	break;
		case 2:		general1.pdata.menu_back_color = new Color(0.0f, 0.4609375f, 0.62890625f, 1.0f);			break;
		case 3:		general1.pdata.menu_back_color = new Color(0.609375f, 0.453125f, 0.69921875f, 1.0f);		break;
		case 4:		general1.pdata.menu_back_color = new Color(0.6484375f, 0.3046875f, 0.12890625f, 1.0f);		break;
		}
		// The colour is kept in pdata as well as applied to the title camera.
		camera_title.GetComponent<Camera>().backgroundColor = general1.pdata.menu_back_color;

		////////////////////////////////////////////////////////////////
		//雲
		anim_cont1.effect_set(efftype.MENU_CLOUD, new Vector3(0.0f,464.0f,Random.Range(0.0f,4.0f)), 1.0f, 1.2f, 0, root);
		anim_cont1.effect_set(efftype.MENU_CLOUD, new Vector3(-268.0f,464.0f,Random.Range(0.0f,4.0f)), 1.0f, 1.2f, 0, root);
		anim_cont1.effect_set(efftype.MENU_CLOUD, new Vector3(268.0f,464.0f,Random.Range(0.0f,4.0f)), 1.0f, 1.2f, 0, root);
		anim_cont1.effect_set(efftype.MENU_CLOUD, new Vector3(-300.0f,232.0f,Random.Range(0.0f,4.0f)), 1.0f, 1.2f, 0, root);
		anim_cont1.effect_set(efftype.MENU_CLOUD, new Vector3(0.0f,232.0f,Random.Range(0.0f,4.0f)), 1.0f, 1.2f, 0, root);
		anim_cont1.effect_set(efftype.MENU_CLOUD, new Vector3(300.0f,232.0f,Random.Range(0.0f,4.0f)), 1.0f, 1.2f, 0, root);
		anim_cont1.effect_set(efftype.MENU_CLOUD, new Vector3(0.0f,0.0f,Random.Range(0.0f,4.0f)), 1.0f, 1.2f, 0, root);
		anim_cont1.effect_set(efftype.MENU_CLOUD, new Vector3(-268.0f,0.0f,Random.Range(0.0f,4.0f)), 1.0f, 1.2f, 0, root);
		anim_cont1.effect_set(efftype.MENU_CLOUD, new Vector3(268.0f,0.0f,Random.Range(0.0f,4.0f)), 1.0f, 1.2f, 0, root);
		anim_cont1.effect_set(efftype.MENU_CLOUD, new Vector3(-300.0f,-232.0f,Random.Range(0.0f,4.0f)), 1.0f, 1.2f, 0, root);
		anim_cont1.effect_set(efftype.MENU_CLOUD, new Vector3(0.0f,-232.0f,Random.Range(0.0f,4.0f)), 1.0f, 1.2f, 0, root);
		anim_cont1.effect_set(efftype.MENU_CLOUD, new Vector3(300.0f,-232.0f,Random.Range(0.0f,4.0f)), 1.0f, 1.2f, 0, root);
		anim_cont1.effect_set(efftype.MENU_CLOUD, new Vector3(0.0f,-464.0f,Random.Range(0.0f,4.0f)), 1.0f, 1.2f, 0, root);
		anim_cont1.effect_set(efftype.MENU_CLOUD, new Vector3(-268.0f,-464.0f,Random.Range(0.0f,4.0f)), 1.0f, 1.2f, 0, root);
		anim_cont1.effect_set(efftype.MENU_CLOUD, new Vector3(268.0f,-464.0f,Random.Range(0.0f,4.0f)), 1.0f, 1.2f, 0, root);

		////////////////////////////////////////////////////////////////

		hiscore = new GameObject[4];
		//神奈川
		hiscore[0] = Instantiate(Resources.Load<GameObject>("pf_number_ui"));
		// Each number widget is parented to its stage card, so it scrolls and scales with the
		// card; it sits 148 units above the card centre at half size, with z -1.
		hiscore[0].transform.SetParent(pic5.transform);
		hiscore[0].transform.localPosition = new Vector3(0.0f, 148.0f, -1.0f);
		hiscore[0].transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
		general1.set_pf_number_ui(general1.save1.hiscore[0], hiscore[0], Color.white, true);
		// Stage 0's score is shown once it has been played, whatever the version; stages 1–3 below
		// also need fullversion.
		if(general1.save1.play_count[0]==0)
		{
			hiscore[0].SetActive(false);
		}
		else
		{
			hiscore[0].SetActive(true);
		}

		//月夜
		hiscore[1] = Instantiate(Resources.Load<GameObject>("pf_number_ui"));
		hiscore[1].transform.SetParent(pic6.transform);
		hiscore[1].transform.localPosition = new Vector3(0.0f, 148.0f, -1.0f);
		hiscore[1].transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
		general1.set_pf_number_ui(general1.save1.hiscore[1], hiscore[1], Color.white, true);
		//完全版のみ記録箇所表示
		if(general1.save1.fullversion && general1.save1.play_count[1]>0)
		{
			hiscore[1].SetActive(true);
		}
		else
		{
			hiscore[1].SetActive(false);
		}

		//赤富士
		hiscore[2] = Instantiate(Resources.Load<GameObject>("pf_number_ui"));
		hiscore[2].transform.SetParent(pic7.transform);
		hiscore[2].transform.localPosition = new Vector3(0.0f, 148.0f, -1.0f);
		hiscore[2].transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
		general1.set_pf_number_ui(general1.save1.hiscore[2], hiscore[2], Color.white, true);
		//完全版のみ記録箇所表示
		if(general1.save1.fullversion && general1.save1.play_count[2]>0)
		{
			hiscore[2].SetActive(true);
		}
		else
		{
			hiscore[2].SetActive(false);
		}
		
		//壇ノ浦
		hiscore[3] = Instantiate(Resources.Load<GameObject>("pf_number_ui"));
		hiscore[3].transform.SetParent(pic8.transform);
		hiscore[3].transform.localPosition = new Vector3(0.0f, 148.0f, -1.0f);
		hiscore[3].transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
		general1.set_pf_number_ui(general1.save1.hiscore[3], hiscore[3], Color.white, true);
		//完全版のみ記録箇所表示
		if(general1.save1.fullversion && general1.save1.play_count[3]>0)
		{
			hiscore[3].SetActive(true);
		}
		else
		{
			hiscore[3].SetActive(false);
		}

		////////////////////////////////////////////////////////////////
		//操作説明
		howto_txt1.text = general1.string_localize("操作方法", "How to operate", "操作方法","操作方法","조작 방법", "Modes de déplacement");
		howto_txt2.text = general1.string_localize("左へ移動", "Move to the left", "往左移動","向左移动","왼쪽으로 이동", "Déplacement vers\nla gauche");
		howto_txt3.text = general1.string_localize("右へ移動", "Move to the right", "往右移動","向右移动","오른쪽으로 이동", "Déplacement vers\nla droite");
		howto_txt4.text = general1.string_localize("操作方法", "How to operate", "操作方法","操作方法","조작 방법", "Modes de déplacement");
		howto_txt5.text = general1.string_localize("ショートジャンプ", "Short jump", "小跳躍","小跳","쇼트 점프", "Petit saut");
		howto_txt6.text = general1.string_localize("下の波に降りる", "Go down to the lower wave", "降到下方波浪","降到下面的波浪","밑의 파도로 내려가기", "Descendre vers la vague\nsituée au-dessous");
		howto_txt7.text = general1.string_localize("左へ移動", "Move to the left", "往左移動","向左移动","왼쪽으로 이동", "Déplacement vers\nla gauche");
		howto_txt8.text = general1.string_localize("右へ移動", "Move to the right", "往右移動","向右移动","오른쪽으로 이동", "Déplacement vers\nla droite");
		howto_txt9.text = general1.string_localize("上の波に乗っていこう。", "Let's ride the wave above.","乘上上方波浪吧","上到上面的波浪","위의 파도를 타고 가자","Montons sur la vague du haut!");
		howto_txt10.text =general1.string_localize("波はだんだん下がってきます。\nプレイヤーが画面の下に落ちてしまうと\nゲーム終了です。",
												   "The waves gradually come down.\nThe game ends when the player falls\nto the bottom of the screen.",
												   "波浪會漸漸下降。\n玩家掉到畫面下方的話遊戲就會結束。",
												   "波浪逐渐降落\n玩家落到画面外则游戏结束。",
												   "파도는 점점 내려옵니다.\n플레이어가 화면 아래로 떨어지면 게임 종료입니다.",
												   "La vague commence à descendre\npetit à petit.\nSi le joueur passe au-dessous de l'écran,c'est la fin de la partie.");
		howto_txt11.text =general1.string_localize("鶴の羽は取るたびに得点がアップします。",
												   "Your score will go up each time you get a crane's feather.",
												   "每取得一片羽毛就能提高分數。",
												   "获得仙鹤羽毛时得分提高。",
												   "학 날개는 잡을 때마다 득점이 올라갑니다.",
												   "Pour chaque plume de grue attrapée,\nvous gagnez des points\nspéciaux supplémentaires.");
		howto_txt12.text =general1.string_localize("笠を上に飛ばすと高得点です。",
												   "Flying the hat above will give you a high score. ",
												   "飛越斗笠上方可獲得高分。",
												   "飞到斗笠上会得到高分。",
												   "삿갓을 위로 날리면 고득점입니다.",
												   "Si vous sautez au-dessus\ndu chapeau de paille,\nvous remportez le score maximum.");
		howto_txt13.text =general1.string_localize("魚や鳥を取っていくと、\nコンボがカウントされます。\n間が空くとコンボ終了となり、\nそのときのコンボ数に応じて\nボーナスがもらえます。",
												   "Combos are counted when you get fish and birds. When there is a gap, the combo ends, and you receive a bonus according to the number of combos at that time. ",
												   "不斷取得魚或鳥，可進入連擊(Combo)狀態。\n若超過時間間隔則會結束連擊，\n這時候會依連擊數獲得獎勵。",
												   "抓到鱼或鸟的话，算作连招。\n产生间隔，连招即为结束，\n同时会根据连招次数获得相应奖励。",
												   "물고기나 새를 계속 잡으면 콤보가 카운트됩니다. 사이가 비면 콤보가 종료되며, 그때의 콤보 개수에 따라 보너스를 받을 수 있습니다.",
												   "Dès que vous commencez à attraper des poissons ou des oiseaux, le compteur de combo démarre. Si vous vous arrêtez un instant, les combos prennent fin, et vous recevez un bonus en fonction du nombre\nde combos réalisés à ce moment.");
		howto_txt14.text =general1.string_localize("怨霊たちを取ると魂がストックされます。",
												   "Souls are stocked when you get the ghosts.",
												   "取得怨靈們就可以儲存靈魂。",
												   "抓到怨灵之后会积攒魂。",
												   "원령들을 잡으면 영혼이 저장됩니다.",
												   "Si vous attrapez les 'onryō',\nleurs esprits seront stockés.");
		howto_txt15.text =general1.string_localize("扇を取ると、ストックされている魂が\nボーナス点になります。",
												   "When you get a fan,\nthe stocked souls turn into bonus points.",
												   "取得扇子的話，\n儲存的靈魂就會變成獎勵分數。",
												   "获得扇子的话积攒的魂会变为奖励分。",
												   "부채를 잡으면 저장되어 있는 영혼이 보너스 점수가 됩니다.",
												   "Si vous attrapez l'éventail,\nles esprits stockés se\ntransformeront alors en bonus.");


		////////////////////////////////////////////////////////////////
		//メダル表示
		meadal_kanagawa.GetComponent<Image>().sprite = general1.your_medal(stagename.kanagawa, general1.save1.hiscore[0]);
		meadal_moon.GetComponent<Image>().sprite     = general1.your_medal(stagename.moonlight, general1.save1.hiscore[1]);
		meadal_redfuji.GetComponent<Image>().sprite  = general1.your_medal(stagename.redfuji, general1.save1.hiscore[2]);
		meadal_dannoura.GetComponent<Image>().sprite = general1.your_medal(stagename.night, general1.save1.hiscore[3]);

		////////////////////////////////////////////////////////////////
		//アップグレードの表示
		disp_upgrade();
	}
	//==========================================================
	//==========================================================
	void OnDestroy()
	{
		// Removes the effects this menu spawned, such as the clouds, and then the four number
		// widgets, which Instantiate created outside any scene object this component owns.
		anim_cont1.delete_effect_all();
		for( int i=0; i<4; i++)
		{
			if(hiscore[i] != null)
			{
				Destroy(hiscore[i]);
			}
		}
	}
	//==========================================================

	////====================================================================
	////ゲームスタート横のボタン
	public void push_play_start(int st1)
	{
		//レバーが傾いている時はボタンを押させない
		if(general1.pdata.cont_lr_analog > 0.1f || general1.pdata.cont_lr_analog<-0.1f)	return;

		// st1 is cast to stagename. Stage 0 is always playable; stages 1–3 without the full
		// version only wiggle their lock icon. DOComplete first finishes any running wiggle, so
		// rapid taps restart cleanly: the icon snaps to -20° and springs back to 0° over 0.5 s
		// with an elastic ease.
		if(general1.save1.fullversion==false && st1==1)
		{
			img_lock2.transform.DOComplete();
			img_lock2.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -20.0f);
			img_lock2.transform.DORotate(new Vector3(0.0f, 0.0f, 0.0f), 0.5f).SetEase(Ease.OutElastic);
			sound1.PlaySound(se_name.LOCK);
			return;
		}
		if(general1.save1.fullversion==false && st1==2)
		{
			img_lock3.transform.DOComplete();
			img_lock3.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -20.0f);
			img_lock3.transform.DORotate(new Vector3(0.0f, 0.0f, 0.0f), 0.5f).SetEase(Ease.OutElastic);
			sound1.PlaySound(se_name.LOCK);
			return;
		}
		if(general1.save1.fullversion==false && st1==3)
		{
			img_lock4.transform.DOComplete();
			img_lock4.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -20.0f);
			img_lock4.transform.DORotate(new Vector3(0.0f, 0.0f, 0.0f), 0.5f).SetEase(Ease.OutElastic);
			sound1.PlaySound(se_name.LOCK);
			return;
		}


		// Play starts on the next tick: cnt 0 becomes 1, and the GO_TO_PLAY case runs its entry
		// work.
		general1.pdata.stage = (stagename)st1;
		mode = titlemode.GO_TO_PLAY;
		general1.pdata.cnt = 0;
		sound1.PlaySound(se_name.BONUS);
	}
	//体験プレイの場合
	public void push_play_trial(int st1)
	{
		//レバーが傾いている時はボタンを押させない
		if(general1.pdata.cont_lr_analog > 0.1f || general1.pdata.cont_lr_analog<-0.1f)	return;

		// Makes no lock check; pic_change shows the trial button only on card 5 when the version
		// is not full and play_count[1] is 0.
		general1.pdata.stage = (stagename)st1;
		mode = titlemode.GO_TO_PLAY;
		general1.pdata.cnt = 0;
		sound1.PlaySound(se_name.BONUS);
	}

	////====================================================================
	////スクロールの判定
	void scroll_check()
	{
		//目的の写真までスクロールさせる
		scroll_root.transform.localPosition = general1.midpos(scroll_root.transform.localPosition, new Vector3(picpos_x[general1.save1.menu_pic], 0.0f, 0.0f), 0.15f);

		// While the cooldown runs, stick input is ignored; the card's position still moves toward
		// picpos_x[menu_pic] with factor 0.15 each tick.
		if(pic_scr_cnt>0)
		{
			pic_scr_cnt--;
		}
		else
		{
			// In GO_TO_PLAY the strip can no longer change cards; the how-to modes never call
			// scroll_check at all.
			if(mode!=titlemode.GO_TO_PLAY)
			{
				//コントローラ左右方向
				if( general1.pdata.cont_lr>= 1.0f && general1.save1.menu_pic>0)
				{
					// Pushing right (cont_lr >= 1) moves to the lower card index and pushing left
					// moves to the higher one, kept within 0..7 to match picpos_x. Example: at
					// card 4, pushing right gives card 3, then 16 ticks pass before another step.
					general1.save1.menu_pic--;
					sound1.PlaySound(se_name.BTN2, 2.0f);
					pic_scr_cnt = 16;
					pic_change();
					sc_mark_fadeout();
				}
				if( general1.pdata.cont_lr <=-1.0f && general1.save1.menu_pic<7)
				{
					general1.save1.menu_pic++;
					sound1.PlaySound(se_name.BTN2, 2.0f);
					pic_scr_cnt = 16;
					pic_change();
					sc_mark_fadeout();
				}
			}
		}
	}
	////====================================================================
	////SE音量の変更ボタン
	public void push_change_se()
	{
		//音量を下げる
		general1.save1.volume_se--;
		// Each press lowers the level by one and wraps, giving the cycle 3 → 2 → 1 → 0 → 3.
		if (general1.save1.volume_se < 0)
		{
			general1.save1.volume_se = 3;
			
		}
		// The new level is applied to the audio before the icon is redrawn and the sample sound
		// plays, so the sample plays at the new volume.
		sound1.volume_init();

		//音量画像
		disp_volume();

		//SE再生
		sound1.PlaySound(se_name.CHIDORI);
	}
	//BGM音量の変更ボタン
	public void push_change_bgm()
	{
		//音量を下げる
		general1.save1.volume_bgm--;
		if (general1.save1.volume_bgm < 0)
		{
			// The BGM level wraps the same way as the SE level, 3 → 2 → 1 → 0 → 3.
			general1.save1.volume_bgm = 3;
			
		}
		sound1.volume_init();

		//音量画像
		disp_volume();

		// Restarts the music so the new BGM level can be heard instead of a sound effect.
		sound1.music_setting_play();
	}


	////====================================================================
	//プレイヤーキャラ変更ボタン
	public void push_character_change()
	{
		//レバーが傾いている時はボタンを押させない
		if(general1.pdata.cont_lr_analog > 0.1f || general1.pdata.cont_lr_analog<-0.1f)	return;

		sound1.PlaySound(se_name.BTN4);

		//ボタンが押された時のキャラ変更処理
		general1.save1.character++;
		// Characters run 0..4 and wrap back to 0; disp_character shows the lock, ad button and
		// notice for a locked one.
		if (general1.save1.character >= 5)
		{
			general1.save1.character = 0;
		}
		//プレイヤーキャラ
		disp_character();
	}
	//広告を見るボタン
	public void push_ads()
	{
		// The ad button is hidden before the ad is shown; disp_character makes it visible again
		// when a locked character is displayed.
		btn_ads.SetActive(false);
		general1.show_unity_ads();
	}

	//アップグレードボタン
	public void push_upgrade()
	{
		sound1.PlaySound(se_name.BTN4);
		// Gives the button a press pulse from 1.3 back to 1.0 over 0.2 s.
		btn_payment.transform.localScale = new Vector3(1.3f, 1.3f, 1.0f);
		btn_payment.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.2f);

		// The result of the purchase is not handled here; the menu shows it through the 30-tick
		// disp_upgrade refresh and through pic_change when title_menu_renew is set.
		iap_cont1.BuyNonConsumable();
	}

	//復元ボタン
	public void push_restore()
	{
		sound1.PlaySound(se_name.BTN4);
		btn_restore.transform.localScale = new Vector3(1.3f, 1.3f, 1.0f);
		// Same press pulse as the upgrade button, before the restore request is sent.
		btn_restore.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.2f);
		iap_cont1.RestorePurchases();
	}

	public void push_debug()
	{
		sound1.PlaySound(se_name.BTN4);
		if(general1.save1.fullversion)
		{
			general1.save1.fullversion = false;
		}
		else
		{
			general1.save1.fullversion = true;
		}
	}

    //====================================================================
    public void push_howto()
    {
		//レバーが傾いている時はボタンを押させない
		if(general1.pdata.cont_lr_analog > 0.1f || general1.pdata.cont_lr_analog<-0.1f)	return;

        // Works only from TITLE: cards 4–7 map to HOWTO1–HOWTO4, and other cards do nothing
        // (btn_howto is shown only on cards 4–7).
        if (mode==titlemode.TITLE)
        {
            if (general1.save1.menu_pic == 4) { mode=titlemode.HOWTO1;      general1.pdata.cnt = 0; }
            if (general1.save1.menu_pic == 5) { mode=titlemode.HOWTO2;      general1.pdata.cnt = 0; }
            if (general1.save1.menu_pic == 6) { mode=titlemode.HOWTO3;      general1.pdata.cnt = 0; }
            if (general1.save1.menu_pic == 7) { mode=titlemode.HOWTO4;      general1.pdata.cnt = 0; }
        }
    }
    public void push_howto_next()
    {
        // The first page of stage 1 leads to controls page 1; stages 2–4 share controls page 2.
        // Either controls page returns to TITLE, whose cnt == 1 entry hides all panels again.
        if (mode == titlemode.HOWTO1) { mode = titlemode.HOWTO_CONT1; general1.pdata.cnt = 0;   return; }
        if (mode == titlemode.HOWTO2) { mode = titlemode.HOWTO_CONT2; general1.pdata.cnt = 0;   return; }
        if (mode == titlemode.HOWTO3) { mode = titlemode.HOWTO_CONT2; general1.pdata.cnt = 0;   return; }
        if (mode == titlemode.HOWTO4) { mode = titlemode.HOWTO_CONT2; general1.pdata.cnt = 0;   return; }

        if (mode == titlemode.HOWTO_CONT1) { mode = titlemode.TITLE; general1.pdata.cnt = 0; return; }
        if (mode == titlemode.HOWTO_CONT2) { mode = titlemode.TITLE; general1.pdata.cnt = 0; return; }
		 
    }
	
	//====================================================================
	void Update()
	{
		// Fixed-step loop: each frame runs at most two ticks. Any time left over stays in time1
		// for later frames, so a long stall is caught up over several frames. Example with
		// FRAMERATE 60: the step is about 0.0167 s, and a 0.04 s frame runs two ticks and keeps
		// about 0.0067 s.
		time1 += Time.deltaTime;
		if (time1 > 1.0f / general1.FRAMERATE)
		{
			framework();
			time1 -= 1.0f / general1.FRAMERATE;
		}
		if (time1 > 1.0f / general1.FRAMERATE)
		{
			framework();
			time1 -= 1.0f / general1.FRAMERATE;
		}

	}
	void framework()
	{
		// pdata.cnt counts ticks since the last mode change; every mode case and the 30- and
		// 70-tick periodic checks rely on it.
		general1.pdata.cnt++;

		//写真の拡大
		pic_size_change(0.1f);

		//レビューダイアログ
		ios_store_review();


		// Another component can set title_menu_renew to force the current card to redraw;
		// pic_change clears the flag.
		if (general1.pdata.title_menu_renew)
		{
			pic_change();
		}

		
		switch (mode)
		{
		case titlemode.TITLE:
			if (general1.pdata.cnt == 1)
			{
				//方法説明欄を非表示
				howto_un_disp();
			}
			// Runs at ticks 1, 31, 61 and so on, refreshing the purchase state and the price text.
			if (general1.pdata.cnt % 30 == 1)
			{
				//アップグレードの表示
				disp_upgrade();
			}
			//ボタンを有効
			if (general1.pdata.cnt > 40)
			{
				// Interaction is turned off again only when play starts.
				canvas1.GetComponent<CanvasGroup>().interactable = true;
			}
			//操作未習得マークのエフェクト
			disp_eff_howto();


			scroll_check();
			break;

		case titlemode.HOWTO1:
			// Entry for each stage's how-to page: hide all panels, pop this one from 0.8 to 1.0
			// scale over 0.1 s, and mark check_howto for that stage so disp_eff_howto stops
			// pulsing there.
			if (general1.pdata.cnt == 1)
			{
				//方法説明欄を非表示
				howto_un_disp();
				howto1.SetActive(true);
				howto1.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
				howto1.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.1f);
				sound1.PlaySound(se_name.HOWTO);

				
				general1.save1.check_howto[0] = true;
			}
			break;
		case titlemode.HOWTO2:
			if (general1.pdata.cnt == 1)
			{
				//方法説明欄を非表示
				howto_un_disp();
				howto2.SetActive(true);
				howto2.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
				howto2.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.1f);
				sound1.PlaySound(se_name.HOWTO);

				
				general1.save1.check_howto[1] = true;
			}
			break;
		case titlemode.HOWTO3:
			if (general1.pdata.cnt == 1)
			{
				//方法説明欄を非表示
				howto_un_disp();
				howto3.SetActive(true);
				howto3.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
				howto3.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.1f);
				sound1.PlaySound(se_name.HOWTO);

				
				general1.save1.check_howto[2] = true;
			}
			break;
		case titlemode.HOWTO4:
			if (general1.pdata.cnt == 1)
			{
				//方法説明欄を非表示
				howto_un_disp();
				howto4.SetActive(true);
				howto4.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
				howto4.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.1f);
				sound1.PlaySound(se_name.HOWTO);

				
				general1.save1.check_howto[3] = true;
			}
			break;

		// The controls pages are shown the same way but do not set any check_howto flag.
		case titlemode.HOWTO_CONT1:
			if (general1.pdata.cnt == 1)
			{
				//方法説明欄を非表示
				howto_un_disp();
				howto_cont1.SetActive(true);
				howto_cont1.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
				howto_cont1.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.1f);
                sound1.PlaySound(se_name.HOWTO);
            }
			break;

		case titlemode.HOWTO_CONT2:
			if (general1.pdata.cnt == 1)
			{
				//方法説明欄を非表示
				howto_un_disp();
				howto_cont2.SetActive(true);
				howto_cont2.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
				howto_cont2.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.1f);
                sound1.PlaySound(se_name.HOWTO);
            }
			break;


		
		////プレイ開始
		case titlemode.GO_TO_PLAY:
			// Entry work happens once: buttons off and the screen fade flag on.
			if (general1.pdata.cnt == 1)
			{
				//ボタンを無効
				canvas1.GetComponent<CanvasGroup>().interactable = false;

				general1.pdata.flg_fade = true;
				if(general1.save1.fullversion==false)
				{
					// Without the full version, starting play clears the chosen character's open
					// flag, so one unlock covers a single play.
					general1.save1.character_open[general1.save1.character] = false;
				}
			}

			// Zoom: the size drops by 6 per tick, so at cnt 50 it is CAMERA_HEIGHT - 300.
			camera_title.GetComponent<Camera>().orthographicSize = general1.CAMERA_HEIGHT - general1.pdata.cnt * 6.0f;

			if (general1.pdata.cnt == 50)
			{
				// Deactivating this object stops its Update, so no further ticks run here;
				// mode_next passes control to the play mode.
				gameObject.SetActive(false);

				
				general1.pdata.mode_next = playmode.PLAY1;
			}
			break;
		}
	}
	//==========================================================
	//方法説明欄を非表示
	void howto_un_disp()
	{
		// Every panel is hidden so that only the one a mode shows next stays visible.
		howto1.SetActive(false);
		howto2.SetActive(false);
		howto3.SetActive(false);
		howto4.SetActive(false);
		howto_cont1.SetActive(false);
		howto_cont2.SetActive(false);
	}
	//==========================================================
	//音量の表示
	void disp_volume()
	{
		// Levels outside 0..3 fall through both switches and leave the icons unchanged.
		switch (general1.save1.volume_se)
		{
		case 0:	img_se.GetComponent<Image>().sprite = general1.sprite_menu(1, "volume0");	break;
		case 1:	img_se.GetComponent<Image>().sprite = general1.sprite_menu(1, "volume1");	break;
		case 2:	img_se.GetComponent<Image>().sprite = general1.sprite_menu(1, "volume2");	break;
		case 3:	img_se.GetComponent<Image>().sprite = general1.sprite_menu(1, "volume3");	break;
		}
		switch (general1.save1.volume_bgm)
		{
		case 0:	img_bgm.GetComponent<Image>().sprite = general1.sprite_menu(1, "volume0");	break;
		case 1:	img_bgm.GetComponent<Image>().sprite = general1.sprite_menu(1, "volume1");	break;
		case 2:	img_bgm.GetComponent<Image>().sprite = general1.sprite_menu(1, "volume2");	break;
		case 3:	img_bgm.GetComponent<Image>().sprite = general1.sprite_menu(1, "volume3");	break;
		}
	}
	//==========================================================
	//写真のサイズ
	void pic_size_change(float degree)
	{
		// The selected card grows toward 1.3 and all others return toward 1.0. A menu_pic outside
		// 0..7 changes nothing.
		switch (general1.save1.menu_pic)
		{
		case 0:
			pic1.transform.localScale = general1.midpos(pic1.transform.localScale, new Vector3(1.3f, 1.3f, 1.0f), degree);
			pic2.transform.localScale = general1.midpos(pic2.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic3.transform.localScale = general1.midpos(pic3.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic4.transform.localScale = general1.midpos(pic4.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic5.transform.localScale = general1.midpos(pic5.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic6.transform.localScale = general1.midpos(pic6.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic7.transform.localScale = general1.midpos(pic7.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic8.transform.localScale = general1.midpos(pic8.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			break;
		case 1:
			pic1.transform.localScale = general1.midpos(pic1.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic2.transform.localScale = general1.midpos(pic2.transform.localScale, new Vector3(1.3f, 1.3f, 1.0f), degree);
			pic3.transform.localScale = general1.midpos(pic3.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic4.transform.localScale = general1.midpos(pic4.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic5.transform.localScale = general1.midpos(pic5.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic6.transform.localScale = general1.midpos(pic6.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic7.transform.localScale = general1.midpos(pic7.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic8.transform.localScale = general1.midpos(pic8.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			break;
		case 2:
			pic1.transform.localScale = general1.midpos(pic1.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic2.transform.localScale = general1.midpos(pic2.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic3.transform.localScale = general1.midpos(pic3.transform.localScale, new Vector3(1.3f, 1.3f, 1.0f), degree);
			pic4.transform.localScale = general1.midpos(pic4.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic5.transform.localScale = general1.midpos(pic5.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic6.transform.localScale = general1.midpos(pic6.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic7.transform.localScale = general1.midpos(pic7.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic8.transform.localScale = general1.midpos(pic8.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			break;
		case 3:
			pic1.transform.localScale = general1.midpos(pic1.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic2.transform.localScale = general1.midpos(pic2.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic3.transform.localScale = general1.midpos(pic3.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic4.transform.localScale = general1.midpos(pic4.transform.localScale, new Vector3(1.3f, 1.3f, 1.0f), degree);
			pic5.transform.localScale = general1.midpos(pic5.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic6.transform.localScale = general1.midpos(pic6.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic7.transform.localScale = general1.midpos(pic7.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic8.transform.localScale = general1.midpos(pic8.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
            //指アニメ
            if (flg_img_touch==false)
            {
                flg_img_touch = true;
                // The finger hint fades to alpha 0 over 1 s and restarts from its starting colour
                // 5 times.
                var fadeImage = img_touch.GetComponent<Image>();
                DOTween.ToAlpha(
                        () => fadeImage.color,
                        color => fadeImage.color = color,
                        0f, 1f).SetLoops(5);
            }
            break;
		case 4:
			pic1.transform.localScale = general1.midpos(pic1.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic2.transform.localScale = general1.midpos(pic2.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic3.transform.localScale = general1.midpos(pic3.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic4.transform.localScale = general1.midpos(pic4.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic5.transform.localScale = general1.midpos(pic5.transform.localScale, new Vector3(1.3f, 1.3f, 1.0f), degree);
			pic6.transform.localScale = general1.midpos(pic6.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic7.transform.localScale = general1.midpos(pic7.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic8.transform.localScale = general1.midpos(pic8.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			break;
		case 5:
			pic1.transform.localScale = general1.midpos(pic1.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic2.transform.localScale = general1.midpos(pic2.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic3.transform.localScale = general1.midpos(pic3.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic4.transform.localScale = general1.midpos(pic4.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic5.transform.localScale = general1.midpos(pic5.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic6.transform.localScale = general1.midpos(pic6.transform.localScale, new Vector3(1.3f, 1.3f, 1.0f), degree);
			pic7.transform.localScale = general1.midpos(pic7.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic8.transform.localScale = general1.midpos(pic8.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			break;
		case 6:
			pic1.transform.localScale = general1.midpos(pic1.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic2.transform.localScale = general1.midpos(pic2.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic3.transform.localScale = general1.midpos(pic3.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic4.transform.localScale = general1.midpos(pic4.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic5.transform.localScale = general1.midpos(pic5.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic6.transform.localScale = general1.midpos(pic6.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic7.transform.localScale = general1.midpos(pic7.transform.localScale, new Vector3(1.3f, 1.3f, 1.0f), degree);
			pic8.transform.localScale = general1.midpos(pic8.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			break;
		case 7:
			pic1.transform.localScale = general1.midpos(pic1.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic2.transform.localScale = general1.midpos(pic2.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic3.transform.localScale = general1.midpos(pic3.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic4.transform.localScale = general1.midpos(pic4.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic5.transform.localScale = general1.midpos(pic5.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic6.transform.localScale = general1.midpos(pic6.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic7.transform.localScale = general1.midpos(pic7.transform.localScale, new Vector3(1.0f, 1.0f, 1.0f), degree);
			pic8.transform.localScale = general1.midpos(pic8.transform.localScale, new Vector3(1.3f, 1.3f, 1.0f), degree);
			break;
		}
	}
	//写真の変更
	void pic_change()
	{
		// The flag is cleared first; all optional controls are then hidden and re-enabled only for
		// the current card.
		general1.pdata.title_menu_renew = false;

		btn_ads.SetActive(false);
		btn_howto.SetActive(false);
		btn_restore.SetActive(false);
		pic_text.SetActive(false);
		btn_debug.SetActive(false);
		disp_trial(false);
		text_trial_under.SetActive(false);

		//ロックされているキャラの場合プレイヤーに戻す
		if(general1.save1.fullversion==false && general1.save1.character_open[general1.save1.character]==false)
		{
			general1.save1.character = 0;
		}


		switch (general1.save1.menu_pic)
		{
		case 0:

			pic_text.GetComponent<Text>().text = general1.string_localize("デベロッパー", "Developer" ,"開發者", "开发者","개발자", "Développeur" );
			break;
		case 1:
			pic_text.GetComponent<Text>().text = general1.string_localize("設定", "Settings" ,"設定", "设定","설정", "Réglages et options");
			break;
		case 2:
			pic_text.GetComponent<Text>().text = general1.string_localize("アップグレード", "Upgrade","升級", "升级","업그레이드", "Passer à la version\nsupérieure");

			//アップグレードの表示
			disp_upgrade();
			break;
		case 3:
			pic_text.GetComponent<Text>().text = general1.string_localize("プレイヤー変更", "Player Change","變更玩家", "玩家更换","플레이어 변경", "Changement de joueur");

			//プレイヤーキャラ
			disp_character();
			break;
		case 4:
			pic_text.GetComponent<Text>().text = general1.string_localize("[神奈川沖浪裏:かながわおきなみうら]ステージ", "Kanagawa Stage", "神奈川關卡", "神奈川舞台","가나가와 스테이지", "Niveau Kanagawa");
			
			btn_howto.SetActive(true);
			break;
		case 5:
			pic_text.GetComponent<Text>().text = general1.string_localize("[月夜:つきよ]ステージ", "Moonlight Stage", "月夜關卡", "月夜舞台","달밤 스테이지", "Niveau Tsukiyo");
			btn_howto.SetActive(true);

			// Card 5's stage has a one-time trial when the version is not full: the trial button
			// shows while play_count[1] is 0, and only the full-version notice shows after that.
			// Cards 6 and 7 show the notice only.
			if(general1.save1.fullversion)
			{
				//表示なし
			}
			else
			{
				//体験プレイ可能の場合
				if(general1.save1.play_count[1]==0)
				{
					disp_trial(true);
				}
				else
				{
					//説明書き
					disp_under_text_only_fullver();
				}
			}
			break;
		case 6:
			pic_text.GetComponent<Text>().text = general1.string_localize("[赤富士:あかふじ]ステージ", "RedFuji Stage", "赤富士關卡", "赤富士舞台","붉은 후지 스테이지", "Niveau Akafuji");
			btn_howto.SetActive(true);

			if(general1.save1.fullversion)
			{
				//表示なし
			}
			else
			{
				//説明書き
				disp_under_text_only_fullver();
			}
			break;
		case 7:
			pic_text.GetComponent<Text>().text = general1.string_localize("[壇ノ浦:だんのうら]ステージ", "Dan-no-ura Stage", "壇之浦關卡", "壇之浦舞台","단노우라 스테이지", "Niveau Dan-no-Ura");
			btn_howto.SetActive(true);

			if(general1.save1.fullversion)
			{
				//表示なし
			}
			else
			{
				//説明書き
				disp_under_text_only_fullver();
			}
			break;
		}
		// The label is made visible only after its text has been set for the current card.
		pic_text.SetActive(true);
	}
	//==========================================================
	//プレイヤーキャラの表示
	void disp_character()
	{
		// Hides the ad button and the lock icon, and jumps any running lock wiggle to its end, so
		// a locked character redrawn by a later call starts its wiggle from -20°.
		btn_ads.SetActive(false);
		img_lock1.SetActive(false);
		img_lock1.transform.DOComplete();

		switch (general1.save1.character)
		{
		// Character 0 is never locked, and its case also hides the notice a locked character may
		// have left.
		case 0:
			cha_img.GetComponent<Image>().sprite = general1.sprite_menu(1, "cha1");
			text_trial_under.SetActive(false);
			break;
		case 1:
			cha_img.GetComponent<Image>().sprite = general1.sprite_menu(1, "cha2");

			// Characters 1–4 are locked when their open flag is false and the version is not full;
			// the ad button and the notice are then offered as the way to unlock.
			if(general1.save1.character_open[1]==false && general1.save1.fullversion==false)
			{
				img_lock1.SetActive(true);
				img_lock1.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -20.0f);
				img_lock1.transform.DORotate(new Vector3(0.0f, 0.0f, 0.0f), 0.5f).SetEase(Ease.OutElastic);
				sound1.PlaySound(se_name.LOCK);

				////使用不可の場合
				btn_ads.SetActive(true);
				//説明書き
				disp_under_text_character();
			}
			break;
		case 2:
			cha_img.GetComponent<Image>().sprite = general1.sprite_menu(1, "cha3");

			if(general1.save1.character_open[2]==false && general1.save1.fullversion==false)
			{
				img_lock1.SetActive(true);
				img_lock1.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -20.0f);
				img_lock1.transform.DORotate(new Vector3(0.0f, 0.0f, 0.0f), 0.5f).SetEase(Ease.OutElastic);
				sound1.PlaySound(se_name.LOCK);
				
				//使用不可の場合
				btn_ads.SetActive(true);
				//説明書き
				disp_under_text_character();
			}
			break;
		case 3:
			cha_img.GetComponent<Image>().sprite = general1.sprite_menu(1, "cha4");

			if(general1.save1.character_open[3]==false && general1.save1.fullversion==false)
			{
				img_lock1.SetActive(true);
				img_lock1.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -20.0f);
				img_lock1.transform.DORotate(new Vector3(0.0f, 0.0f, 0.0f), 0.5f).SetEase(Ease.OutElastic);
				sound1.PlaySound(se_name.LOCK);

				////使用不可の場合
				btn_ads.SetActive(true);
				//説明書き
				disp_under_text_character();
			}
			break;
		case 4:
			cha_img.GetComponent<Image>().sprite = general1.sprite_menu(1, "cha5");

			if(general1.save1.character_open[4]==false && general1.save1.fullversion==false)
			{
				img_lock1.SetActive(true);
				img_lock1.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -20.0f);
				img_lock1.transform.DORotate(new Vector3(0.0f, 0.0f, 0.0f), 0.5f).SetEase(Ease.OutElastic);
				sound1.PlaySound(se_name.LOCK);
				
				//使用不可の場合
				btn_ads.SetActive(true);
				//説明書き
				disp_under_text_character();
			}
			break;
		}

	}
	//==========================================================


	//バラマークをフェードアウト
	void sc_mark_fadeout()
	{
		// The flag is cleared first, so only the first scroll fades the marks.
		if(sc_mark_disp_on==false)	return;

		//１度だけ行う
		sc_mark_disp_on = false;

		SpriteRenderer fadeImage1 = img_sc1.GetComponent<SpriteRenderer>();
		// Only alpha goes to 0 over 2 s; the looping move and scale tweens keep running on the now
		// invisible marks.
		DOTween.ToAlpha(
			() => fadeImage1.color,
			color => fadeImage1.color = color,
			0f, 2f);

		SpriteRenderer fadeImage2 = img_sc2.GetComponent<SpriteRenderer>();
		DOTween.ToAlpha(
			() => fadeImage2.color,
			color => fadeImage2.color = color,
			0f, 2f);
	}

	void disp_upgrade()
	{
		text_upgrade.text  = general1.string_localize("全てのロックの解除\n広告の解除", 		"Remove all locks\nRemove ads", "解除所有封鎖部分\n取消廣告","全部解锁\n去除广告","잠금 모두 해제\n광고 해제", "Tout déverrouiller\nSupprimer la publicité" );
		text_restore.text  = general1.string_localize("復元する", 							"RESTORE", 		"要恢復","要恢复","복원","Restaurer" );
		text_purchased.text= general1.string_localize("購入済み", 							"Purchased", 	"已購買","已购买","구입 완료", "Acheté" );
		// The price text is shown exactly as stored in pdata.iap_price1, with no formatting here.
		text_payment.text  = general1.pdata.iap_price1;

		// With the full version, the buy and restore buttons and all stage locks are hidden and
		// the purchased badge is shown; otherwise the reverse.
		if(general1.save1.fullversion)
		{	//購入済みの場合
			btn_payment.SetActive(false);
			btn_restore.SetActive(false);
			img_purchased.SetActive(true);

			img_lock2.SetActive(false);
			img_lock3.SetActive(false);
			img_lock4.SetActive(false);
		}
		else
		{	//未購入
			btn_payment.SetActive(true);
			btn_restore.SetActive(true);
			img_purchased.SetActive(false);

			img_lock2.SetActive(true);
			img_lock3.SetActive(true);
			img_lock4.SetActive(true);
		}
	}

	//お問い合わせメール
    public void OpenMailer()
    {
		// The body starts with blank lines for the user's message, then device model, OS, app
		// version and system language.
		string device = SystemInfo.deviceModel;
        string version = general1.THIS_APP_VERSION;
        string url = "\n\n\n ---------------------- \n";
        url += "Device   : " + device              + "\n";
        url += "OS       : " + SystemInfo.operatingSystem   + "\n";
        url += "Ver      : " + version             + "\n";
        url += "Language : " + Application.systemLanguage.ToString() + "\n";

        // Percent-encodes the whole body, including newlines, so it can be placed in the mailto
        // query.
        url = System.Uri.EscapeDataString(url);

        // Opens the default mail client with a fixed subject and the encoded body.
        Application.OpenURL("mailto:support@mail.example?subject=UkiyoWave&body=" + url);
    }

    //ツイッター公式
    public void open_twitter()
    {
		// A Japanese system language opens one profile page; every other language opens the other.
		if( Application.systemLanguage ==SystemLanguage.Japanese)
		{
			Application.OpenURL("https://social.example/developer_account");
		}
		else
		{
			Application.OpenURL("https://social.example/game_account");
		}
    }

    //操作未習得マークのエフェクト
    void disp_eff_howto()
	{
		// Maps cards 4–7 to how-to indexes 0–3; for example, card 6 gives 2. Other cards return at
		// once.
		int num1 = general1.save1.menu_pic-4;

		//上記の範囲外の場合
		if(num1<0 || num1>3)	return;


		if(general1.save1.check_howto[num1]==false)
		{
			// Every 70 ticks (1, 71, 141 and so on) the effect restarts: scale 1.5 → 2.0 over 1 s
			// while alpha is reset to 1 and fades to 0 over 1 s.
			if (general1.pdata.cnt % 70 == 1)
			{
				eff_howto.SetActive(true);
				eff_howto.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
				eff_howto.transform.DOScale(new Vector3(2.0f, 2.0f, 1.0f), 1.0f);

				//透明度を設定
				eff_howto.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);


				//フェードアウト
				var fadeImage1 = eff_howto.GetComponent<Image>();
				DOTween.ToAlpha(
					() => fadeImage1.color,
					color => fadeImage1.color = color,
					0f, 1f);
			}
		}
		else
		{
			// Once that stage's how-to has been read, the effect is hidden.
			eff_howto.SetActive(false);
		}
	}
    /// <summary>
    /// Returns early once a review has been recorded. Otherwise it waits until stage 0 has been
    /// played at least 3 times and card 3 is showing, then asks for the store review prompt once.
    /// </summary>
    void ios_store_review()
	{
		//評価済みの場合は次の処理へ
		if(general1.save1.review_dialog)	return;

		//３回以上プレイし、かつプレイヤー変更の写真を見たタイミングで
		if(general1.save1.play_count[0]>=3 && general1.save1.menu_pic==3)
		{
			// framework calls this every tick, so setting review_dialog right after the request
			// keeps it from being sent again.
			UnityEngine.iOS.Device.RequestStoreReview();
			general1.save1.review_dialog = true;
		}
	}

	//==========================================================
	//体験プレイボタン
	void disp_trial(bool onoff)
	{
		// Turning off hides only the button; pic_change hides the notice text separately.
		if(onoff==false)
		{
			btn_trial2.SetActive(false);
			return;
		}

		btn_trial2.SetActive(true);
		text_trial2.text = general1.string_localize("お試しプレイ", 									"Trial Play" ,
													 "試玩", 												"试玩",
													 "체험 플레이",											"Jeu d'essai");
		//説明書き
		text_trial_under.SetActive(true);
		// The notice explains that the stage is for the full version but can be tried once; the
		// French slot repeats the English text.
		text_trial_under.GetComponent<Text>().text = general1.string_localize("このステージは完全版専用ですが、\n１度だけお試しプレイができます。", 
																 "This stage is only available in the fullversion,\n and you can try it out only once.",
																 "本關卡是完整版專用關卡，\n但可試玩1次。", 
																 "虽然这一 Stage 为完整版专用，\n但只可以试玩 1次。",
																 "이 스테이지는 풀 버전 전용이지만,\n1회에 한해 체험 플레이가 가능합니다.",
																 "This stage is only available in the fullversion,\n and you can try it out only once.");
	}


	//説明書き
	void disp_under_text_only_fullver()
	{
		// Notice used on locked stage cards where no trial is available.
		text_trial_under.SetActive(true);
		text_trial_under.GetComponent<Text>().text = general1.string_localize("このステージは完全版専用です。", 
																 "This stage is only available in the fullversion.",
																 "本關卡是完整版專用關卡", 
																 "虽然这一 Stage 为完整版专用",
																 "이 스테이지는 풀 버전 전용이지만.",
																 "This stage is only available in the fullversion.");
	}
	void disp_under_text_character()
	{
		//説明書き
		text_trial_under.SetActive(true);
		// Notice shown under a locked character, pointing to the ad button that disp_character
		// enables beside it.
		text_trial_under.GetComponent<Text>().text = general1.string_localize("広告を見るとこのキャラクターが１回使えます。", 
																 "You can use this character only once\n after you have watched Ads.",
																 "觀看一次廣告，即可使用此角色1次。", 
																 "看广告可以只使用 1 次这个角色。",
																 "광고 시청 후, 1회에 한해 이\n캐릭터를 사용할 수 있습니다.",
																 "You can use this character only once\n after you have watched Ads.");
	}
}
