// The title menu, run through the scene that the example loads and its typed commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test drives the same static state (engine objects, tweens, the stick axis and the store
/// and ad flags), so parallel runs are turned off and each test loads its own scene.
/// </summary>
public class title_tests
{
	general general1;

	public title_tests()
	{
		// xUnit builds a new instance for each test, so this resets the static flags that an
		// earlier test may have set.
		UnityPurchasing.test_paid = false;
		Advertisement.test_result = ShowResult.Failed;
	}

	//==========================================================
	void load(SystemLanguage language = SystemLanguage.English)
	{
		scene.load(language);
		// general1 must be looked up again after every load, because reset replaces all scene
		// objects.
		general1 = GameObject.Find("main_controler").GetComponent<general>();
	}
	static string run(params string[] commands)
	{
		// Captures everything the commands print, so tests can match store, ad and URL messages.
		// The finally block restores the console even if a command throws.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { foreach (string command in commands) scene.command(command); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}
	//カードまでスティックで進む
	string to_card(int card)
	{
		// Stick -1 raises menu_pic (4 to 5 in the scroll test), so a lower card uses +1 and a
		// higher one -1.
		string output = run("stick " + (card < general1.save1.menu_pic ? "1" : "-1"));
		// Steps one frame at a time until the card is reached, capped at 300 frames so an
		// unreachable card cannot loop forever; the assertions that follow then fail instead.
		for (int i = 0; i < 300 && general1.save1.menu_pic != card; i++) output += run("frames 1");
		// Releases the stick and runs 20 more frames so the scroll settles before the assertions.
		return output + run("stick 0", "frames 20");
	}
	static GameObject part(string name) { return scene.parts[name]; }
	static string text(string name) { return part(name).GetComponent<Text>().text; }
	static string sprite(string name) { return part(name).GetComponent<Image>().sprite.name; }
	/// <summary>
	/// GetComponent returns the first AudioSource on main_controler, which is the effect source
	/// that sound.Start adds first.
	/// </summary>
	static AudioSource se() { return GameObject.Find("main_controler").GetComponent<AudioSource>(); }
	/// <summary>
	/// activeInHierarchy also counts a part hidden by any of its parents as not shown.
	/// </summary>
	static bool shown(string name) { return part(name).activeInHierarchy; }

	//==========================================================
	[Fact]
	public void title_comes_up_with_texts_records_and_price()
	{
		load();
		// Records are set before the first frame, so the title's setup sees them: 6500 gives
		// silver for Kanagawa, 12000 gives gold for moonlight, and the unplayed red Fuji stage has
		// none.
		general1.save1.play_count[0] = 1;
		general1.save1.hiscore[0] = 6500;
		general1.save1.play_count[1] = 1;
		general1.save1.hiscore[1] = 12000;
		run("frames 2");

		Assert.Equal("menu2/logo_en", part("logo").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(15, part("root").transform.Cast<Transform>().Count());
		Assert.Equal(1.0f, GameObject.Find("camera_title").GetComponent<Camera>().backgroundColor.a);
		Assert.Equal(0.0f, part("scroll_root").transform.localPosition.x);
		// The selected card is scaled to 1.3 and its neighbours stay at 1.0; menu_pic 4 is pic5,
		// so card n is pic(n+1).
		Assert.Equal(1.3f, part("pic5").transform.localScale.x, 2);
		Assert.Equal(1.0f, part("pic6").transform.localScale.x, 2);
		Assert.Equal("Kanagawa Stage", text("pic_text"));
		Assert.Equal("menu1/volume3", sprite("img_se"));
		Assert.Equal("menu1/volume3", sprite("img_bgm"));
		Assert.Equal("menu1/cha1", sprite("cha_img"));
		Assert.Equal("How to operate", text("howto_txt1"));
		Assert.Equal("$1.99", text("text_payment"));

		//記録: ステージ0は遊んだら表示、ほかは完全版のみ
		Transform label = part("pic5").transform.Cast<Transform>().Single(t => t.gameObject.name == "pf_number_ui(Clone)");
		Assert.True(label.gameObject.activeSelf);
		// Each digit is read back from the last character of its sprite name, so "menu1/number6"
		// gives '6' and the label spells "6500".
		Assert.Equal("6500", string.Concat(label.Cast<Transform>().Select(t => t.GetComponent<Image>().sprite.name.Last())));
		Assert.False(part("pic6").transform.Cast<Transform>().Single(t => t.gameObject.name == "pf_number_ui(Clone)").gameObject.activeSelf);
		Assert.Equal("menu1/medal_silver", sprite("meadal_kanagawa"));
		Assert.Equal("menu1/medal_gold", sprite("meadal_moon"));
		Assert.Equal("menu1/medal_none", sprite("meadal_redfuji"));

		// Reloading in Japanese rebuilds the scene, switching the logo sprite and the texts.
		load(SystemLanguage.Japanese);
		run("frames 2");
		Assert.Equal("menu2/logo_jp", part("logo").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("[神奈川沖浪裏:かながわおきなみうら]ステージ", text("pic_text"));
		Assert.Equal("操作方法", text("howto_txt1"));
	}

	[Fact]
	public void stick_scrolls_one_card_per_push_with_a_pause_and_stops_at_the_ends()
	{
		load();
		run("frames 2");
		Assert.True(shown("eff_howto"));
		// Kept to check later that the arrow fades once the right end is reached.
		float arrow_alpha = part("img_sc1").GetComponent<SpriteRenderer>().color.a;

		// One frame of stick -1 moves from card 4 to 5 at once.
		run("stick -1", "frames 1");
		Assert.Equal(5, general1.save1.menu_pic);
		Assert.Equal("Moonlight Stage", text("pic_text"));
		Assert.True(shown("btn_trial2"));
		// While the stick is held, the next step comes only after a pause: 10 frames later the
		// card is still 5, and 20 frames later it is 6.
		run("frames 10");
		Assert.Equal(5, general1.save1.menu_pic);
		run("frames 10");
		Assert.Equal(6, general1.save1.menu_pic);
		Assert.Equal("This stage is only available in the fullversion.", text("text_trial_under"));
		Assert.False(shown("btn_trial2"));
		// 120 more frames reach card 7 and stop there, at the right end.
		run("frames 120");
		Assert.Equal(7, general1.save1.menu_pic);
		Assert.Equal(1.3f, part("pic8").transform.localScale.x, 2);
		Assert.True(part("img_sc1").GetComponent<SpriteRenderer>().color.a < arrow_alpha);

		// 200 frames of +1 walk back to card 0, the left end, where the img_sc1 arrow is fully
		// transparent.
		run("stick 1", "frames 200");
		Assert.Equal(0, general1.save1.menu_pic);
		Assert.Equal("Developer", text("pic_text"));
		Assert.Equal(0.0f, part("img_sc1").GetComponent<SpriteRenderer>().color.a);
	}

	[Fact]
	public void stage_0_starts_and_locked_stages_only_wobble()
	{
		load();
		// Starts stage 0 with the stick half pushed; the camera then shows a size of 568, the
		// default CAMERA_HEIGHT.
		run("frames 45", "stick 0.5", "frames 1", "press push_play_start 0", "stick 0", "frames 5");
		Assert.Equal(568.0f, GameObject.Find("camera_title").GetComponent<Camera>().orthographicSize);

		// Stage 2 is locked in the free version: the lock tilts to -20 and the LOCK sound plays.
		// Within 60 frames the tilt returns to 0, and mode_next stays TITLE.
		run("press push_play_start 2");
		Assert.Equal(-20.0f, part("img_lock3").transform.localRotation.eulerAngles.z);
		Assert.Equal("se/LOCK", se().clip.name);
		run("frames 60");
		Assert.Equal(0.0f, part("img_lock3").transform.localRotation.eulerAngles.z, 2);
		Assert.Equal(playmode.TITLE, general1.pdata.mode_next);

		// Starting stage 0 takes effect only after 30 to 60 frames: then pic5 is hidden, mode_next
		// is PLAY1 for Kanagawa and the camera size has dropped by 300.
		run("press push_play_start 0", "frames 30");
		Assert.True(shown("pic5"));
		Assert.Equal(playmode.TITLE, general1.pdata.mode_next);
		run("frames 30");
		Assert.False(part("pic5").activeInHierarchy);
		Assert.Equal(playmode.PLAY1, general1.pdata.mode_next);
		Assert.Equal(stagename.kanagawa, general1.pdata.stage);
		Assert.Equal(568.0f - 300.0f, GameObject.Find("camera_title").GetComponent<Camera>().orthographicSize);
	}

	[Fact]
	public void moonlight_trial_plays_once_in_the_free_version()
	{
		load();
		run("frames 45");
		// Card 5 is the moonlight card, and the trial's argument 1 is stagename.moonlight.
		to_card(5);
		run("press push_play_trial 1", "frames 60");
		Assert.Equal(playmode.PLAY1, general1.pdata.mode_next);
		Assert.Equal(stagename.moonlight, general1.pdata.stage);
	}

	[Fact]
	public void volume_buttons_cycle_3_2_1_0()
	{
		load();
		// Each press steps 3, 2, 1, 0, then back to 3. At 2 the effect volume is 2/3 (about
		// 0.667), and CHIDORI plays as feedback.
		run("frames 45", "press push_change_se");
		Assert.Equal(2, general1.save1.volume_se);
		Assert.Equal("menu1/volume2", sprite("img_se"));
		Assert.Equal(2.0f / 3.0f, se().volume, 3);
		Assert.Equal("se/CHIDORI", se().clip.name);
		run("press push_change_se", "press push_change_se");
		Assert.Equal(0.0f, se().volume);
		run("press push_change_se");
		Assert.Equal(3, general1.save1.volume_se);

		run("press push_change_bgm");
		sound sound1 = GameObject.Find("main_controler").GetComponent<sound>();
		// bgm_source is private and is the second AudioSource, which se() cannot reach, so it is
		// read through reflection.
		AudioSource bgm = (AudioSource)typeof(sound).GetField("bgm_source", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(sound1);
		Assert.Equal(2, general1.save1.volume_bgm);
		Assert.Equal("menu1/volume2", sprite("img_bgm"));
		Assert.Equal(2.0f / 3.0f, bgm.volume, 3);
		Assert.True(bgm.isPlaying);
		// Three more presses go from 2 to 1, 0 and back to 3, giving a volume of 1.0.
		run("press push_change_bgm", "press push_change_bgm", "press push_change_bgm");
		Assert.Equal(3, general1.save1.volume_bgm);
		Assert.Equal(1.0f, bgm.volume);
	}

	[Fact]
	public void locked_character_shows_the_lock_and_falls_back_to_0()
	{
		load();
		run("frames 45");
		to_card(3);
		// Character 1 is locked, so its lock and the ads button appear. Four more presses go 2, 3,
		// 4 and wrap to 0, since there are five characters; 0 shows no lock.
		run("press push_character_change");
		Assert.Equal(1, general1.save1.character);
		Assert.Equal("menu1/cha2", sprite("cha_img"));
		Assert.True(shown("img_lock1"));
		Assert.True(shown("btn_ads"));
		Assert.Equal("You can use this character only once\n after you have watched Ads.", text("text_trial_under"));
		run("press push_character_change", "press push_character_change", "press push_character_change", "press push_character_change");
		Assert.Equal(0, general1.save1.character);
		Assert.False(shown("img_lock1"));

		// One press selects locked character 1 again; leaving for card 2 puts the choice back to
		// 0.
		run("press push_character_change");
		to_card(2);
		Assert.Equal(0, general1.save1.character);
	}

	[Fact]
	public void ad_unlocks_a_character_for_one_play_only_when_watched_to_the_end()
	{
		load();
		run("frames 45");
		to_card(3);
		// An ad left at the default Failed result unlocks nothing.
		run("press push_character_change", "press push_ads", "frames 2");
		Assert.False(general1.save1.character_open[1]);
		Assert.True(shown("img_lock1"));

		Advertisement.test_result = ShowResult.Finished;
		// Five presses from 1 go 2, 3, 4, 0 and back to 1.
		run("press push_character_change", "press push_character_change", "press push_character_change", "press push_character_change", "press push_character_change");
		run("press push_ads", "frames 2");
		Assert.True(general1.save1.character_open[1]);
		Assert.Equal(1, general1.save1.character);
		Assert.False(shown("img_lock1"));
		Assert.False(shown("btn_ads"));

		// Starting a play uses up the one-time unlock: character_open[1] goes back to false while
		// the selection stays 1.
		run("press push_play_start 0", "frames 2");
		Assert.False(general1.save1.character_open[1]);
		Assert.Equal(1, general1.save1.character);
	}

	[Fact]
	public void upgrade_and_restore_reach_the_store()
	{
		load();
		run("frames 45");
		to_card(2);
		// With test_paid false, the store declines the purchase and finds nothing to restore, and
		// the captured output shows both.
		Assert.Contains("declined", run("press push_upgrade", "frames 2"));
		Assert.Contains("nothing to restore", run("press push_restore", "frames 2"));
		Assert.False(general1.save1.fullversion);
		Assert.True(shown("img_lock2"));
		Assert.True(shown("btn_restore"));

		// A paid restore sets fullversion. The load that follows builds a new general with fresh
		// save_data, so fullversion starts false again and the purchase path is tested on its own.
		UnityPurchasing.test_paid = true;
		run("press push_restore", "frames 2");
		Assert.True(general1.save1.fullversion);

		load();
		run("frames 45");
		to_card(2);
		run("press push_upgrade", "frames 2");
		Assert.True(general1.save1.fullversion);
		Assert.False(shown("img_lock2"));
		Assert.False(shown("btn_payment"));
		Assert.False(shown("btn_restore"));
		Assert.Equal("Purchased", text("text_purchased"));
		Assert.True(shown("text_purchased"));
	}

	[Fact]
	public void howto_pages_open_from_stage_cards_and_are_marked_read()
	{
		load();
		// From card 4, whose stage is 0, how-to page 1 opens and check_howto[0] is set.
		run("frames 45", "press push_howto", "frames 2");
		Assert.True(shown("howto1"));
		Assert.True(general1.save1.check_howto[0]);
		Assert.Equal("se/HOWTO", se().clip.name);
		run("press push_howto_next", "frames 2");
		Assert.False(shown("howto1"));
		Assert.True(shown("howto_cont1"));
		run("press push_howto_next", "frames 2");
		// Once the pages have been read, the eff_howto hint is gone.
		Assert.False(shown("howto_cont1"));
		Assert.False(shown("eff_howto"));

		// Card 6 maps to stage 2, so its how-to marks check_howto[2], and its second page is
		// howto_cont2.
		to_card(6);
		run("press push_howto", "frames 2", "press push_howto_next", "frames 2");
		Assert.True(general1.save1.check_howto[2]);
		Assert.True(shown("howto_cont2"));
	}

	[Fact]
	public void support_mail_carries_the_escaped_device_os_version_and_language()
	{
		load(SystemLanguage.French);
		// OpenURL prints the link, so the trimmed output is the mailto URL.
		string url = run("frames 45", "press OpenMailer").Trim();
		Assert.StartsWith("mailto:support@mail.example?subject=UkiyoWave&body=", url);
		// Each body line is escaped with Uri.EscapeDataString, so the expected lines are escaped
		// the same way.
		Assert.Contains(Uri.EscapeDataString("Device   : " + SystemInfo.deviceModel + "\n"), url);
		Assert.Contains(Uri.EscapeDataString("OS       : " + SystemInfo.operatingSystem + "\n"), url);
		Assert.Contains(Uri.EscapeDataString("Ver      : 1.0.0\n"), url);
		Assert.Contains(Uri.EscapeDataString("Language : French\n"), url);
	}

	[Fact]
	public void social_link_follows_the_device_language()
	{
		load(SystemLanguage.Japanese);
		// Japanese opens one account; Korean, like any other language, opens the other.
		Assert.Equal("https://social.example/developer_account", run("frames 45", "press open_twitter").Trim());
		load(SystemLanguage.Korean);
		Assert.Equal("https://social.example/game_account", run("frames 45", "press open_twitter").Trim());
	}

	[Fact]
	public void store_review_is_asked_once_after_the_third_play_on_card_3()
	{
		load();
		// The count is 2 on load and becomes 3 only once card 3 is shown. The frames and card
		// moves that follow must print exactly one prompt, and review_dialog records that it was
		// asked.
		general1.save1.play_count[0] = 2;
		run("frames 45");
		to_card(3);
		general1.save1.play_count[0] = 3;
		string output = run("frames 1") + run("frames 30") + to_card(2) + to_card(3);
		Assert.Single(output.Split('\n'), line => line == "store review prompt requested");
		Assert.True(general1.save1.review_dialog);
	}

	[Fact]
	public void leaving_the_title_destroys_effects_and_score_labels()
	{
		load();
		general1.save1.play_count[0] = 1;
		// Find sees only objects still in the engine, so null means the effects and score labels
		// were destroyed when the title went. root, detached by load, remains.
		run("frames 45", "quit");
		Assert.Null(GameObject.Find("MENU_CLOUD"));
		Assert.Null(GameObject.Find("pf_number_ui(Clone)"));
		Assert.NotNull(GameObject.Find("root"));
	}
}
