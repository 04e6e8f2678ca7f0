// The engine's part, in place of Unity and its editor: builds the title scene in code, runs frames
// and turns typed commands into stick input and button taps.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class scene
{
	/// <summary>
	/// The title component that load creates; press invokes handlers on it, and quit destroys its
	/// object.
	/// </summary>
	static title title1;
	/// <summary>
	/// Taken from the part whose field is a Canvas. press ignores every handler while interactable
	/// is false. If title had several Canvas fields, the last one would win.
	/// </summary>
	static CanvasGroup canvas_group;
	/// <summary>
	/// Each serialized field of title gets a GameObject named after the field and stored here under
	/// that name. layout, press, show and the tests look parts up by name, so a name that is
	/// missing throws KeyNotFoundException.
	/// </summary>
	public static Dictionary<string, GameObject> parts;

	//親と子 (ほかは title の直下、雲の親 root は title の外の背景)
	static string[] layout = new string[]
	{
		"scroll_root pic1 pic2 pic3 pic4 pic5 pic6 pic7 pic8",
		"pic2 img_se img_bgm",
		"pic3 text_upgrade btn_payment btn_restore img_purchased",
		"pic4 cha_img img_lock1 btn_ads",
		"pic5 meadal_kanagawa",
		"pic6 meadal_moon img_lock2",
		"pic7 meadal_redfuji img_lock3",
		"pic8 meadal_dannoura img_lock4",
		"btn_payment text_payment",
		"btn_restore text_restore",
		"img_purchased text_purchased",
		"btn_trial2 text_trial2",
		"howto1 howto_txt9 howto_txt10",
		"howto2 howto_txt11 howto_txt12",
		"howto3 howto_txt13",
		"howto4 howto_txt14 howto_txt15",
		"howto_cont1 howto_txt1 howto_txt2 howto_txt3",
		"howto_cont2 howto_txt4 howto_txt5 howto_txt6 howto_txt7 howto_txt8",
	};
	//SpriteRenderer と Text で描くもの (ほかは Image)
	static string[] sprite_renderers = { "logo", "img_sc1", "img_sc2" };
	/// <summary>
	/// These lists apply only to fields typed GameObject; a field typed Text gets its Text
	/// component directly.
	/// </summary>
	static string[] texts = { "pic_text", "text_trial_under" };
	//ハンドラのボタン (隠れている間は押せない)
	static Dictionary<string, string> buttons = new Dictionary<string, string>
	{
		{ "push_ads", "btn_ads" }, { "push_upgrade", "btn_payment" }, { "push_restore", "btn_restore" },
		{ "push_debug", "btn_debug" }, { "push_howto", "btn_howto" }, { "push_play_trial", "btn_trial2" },
	};

	//==========================================================
	static void Main(string[] args)
	{
		// The first argument is a SystemLanguage name, matched without regard to case; an unknown
		// name throws before any scene is built.
		load(args.Length > 0 ? Enum.Parse<SystemLanguage>(args[0], true) : SystemLanguage.English);
		Console.WriteLine("commands: frames N, stick X, press HANDLER [ARG], show, quit");
		string line;
		// Runs until input ends or command returns false on quit.
		while ((line = Console.ReadLine()) != null && command(line)) { }
	}

	//タイトルのシーンを読み込む
	public static title load(SystemLanguage language)
	{
		// Clears objects, tweens and the Horizontal axis, so a second load, as the tests do,
		// starts from an empty scene.
		engine.reset();
		Application.systemLanguage = language;

		// sound and iap_controler find general with GetComponent on their own object, so all four
		// components must share this one.
		GameObject main = new GameObject("main_controler");
		main.AddComponent<general>();
		main.AddComponent<sound>();
		main.AddComponent<anim_cont>();
		main.AddComponent<iap_controler>();
		// show and the tests find the camera by this name.
		new GameObject("camera_title").AddComponent<Camera>();

		GameObject obj = new GameObject("title");
		title1 = obj.AddComponent<title>();
		parts = new Dictionary<string, GameObject>();
		// Only non-public instance fields marked SerializeField become parts, and what each one
		// receives depends on its field type.
		foreach (FieldInfo f in typeof(title).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
		{
			if (f.GetCustomAttribute<SerializeField>() == null) continue;
			GameObject part = new GameObject(f.Name);
			// Every part starts as a direct child of the title; the layout pass below moves some
			// of them.
			part.transform.SetParent(obj.transform);
			parts[f.Name] = part;
			if (f.FieldType == typeof(Text))
			{
				// A Text field receives the component itself, not its GameObject.
				f.SetValue(title1, part.AddComponent<Text>());
				continue;
			}
			if (f.FieldType == typeof(Canvas))
			{
				f.SetValue(title1, part.AddComponent<Canvas>());
				// The CanvasGroup sits on the same object as the Canvas, and press reads it.
				canvas_group = part.AddComponent<CanvasGroup>();
				continue;
			}
			// Any other field must be able to hold a GameObject, or SetValue throws
			// ArgumentException.
			f.SetValue(title1, part);
			if (sprite_renderers.Contains(f.Name)) part.AddComponent<SpriteRenderer>();
			else if (texts.Contains(f.Name)) part.AddComponent<Text>();
			else part.AddComponent<Image>();
		}
		// Each line names a parent followed by its children, and the lines apply in order. "pic2
		// img_se img_bgm" moves img_se and img_bgm under pic2, and chains such as pic3, then
		// btn_payment, then text_payment nest two levels deep.
		foreach (string line in layout)
		{
			string[] names = line.Split(' ');
			foreach (string child in names.Skip(1)) parts[child].transform.SetParent(parts[names[0]].transform);
		}
		// root is detached from the title, so destroying the title on quit does not destroy root;
		// the last test relies on this.
		parts["root"].transform.SetParent(null);
		return title1;
	}

	//打たれたコマンドを１つ実行する (quit で false)
	public static bool command(string line)
	{
		// Runs of spaces are ignored, and a blank line gives no words, so FirstOrDefault returns
		// null and nothing happens.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words.FirstOrDefault())
			{
			case null:		break;
			// Runs N frames of 1/60 s each; an N of zero or less runs none.
			case "frames":	for (int i = int.Parse(words[1]); i > 0; i--) engine.frame(1.0f / 60.0f);	break;
			// The invariant culture makes "0.5" parse the same on every locale. The value stays
			// set until the next stick command.
			case "stick":	Input.set_axis("Horizontal", float.Parse(words[1], CultureInfo.InvariantCulture));	break;
			case "press":	press(words);	break;
			case "show":	show();	break;
			// The title and its children are destroyed before false ends the loop in Main.
			case "quit":	UnityEngine.Object.Destroy(title1.gameObject);	return false;
			default:		Console.WriteLine("unknown command: " + line);	break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			// Only a missing argument or a bad number prints the usage line; any other exception,
			// such as one from a handler, propagates.
			Console.WriteLine("usage: frames N | stick X | press HANDLER [ARG] | show | quit");
		}
		return true;
	}

	//ボタンを押す
	static void press(string[] words)
	{
		// Only public instance methods declared on title itself can be pressed, so inherited
		// members are out of reach.
		MethodInfo handler = typeof(title).GetMethod(words[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
		// A press is ignored for an unknown name, while the canvas group is not interactable, or
		// when the handler's button in `buttons` is hidden in the hierarchy. Handlers not listed
		// there, such as push_play_start, need only the interactable group.
		if (handler == null || !canvas_group.interactable || (buttons.ContainsKey(words[1]) && !parts[buttons[words[1]]].activeInHierarchy))
		{
			Console.WriteLine("ignored: " + words[1]);
			return;
		}
		// A handler that takes a parameter gets words[2] as an int, so "press push_play_start 2"
		// calls push_play_start(2); a missing ARG throws IndexOutOfRangeException, which command
		// catches.
		handler.Invoke(title1, handler.GetParameters().Length == 0 ? null : new object[] { int.Parse(words[2]) });
	}

	//==========================================================
	//見えているものを表示
	static void show()
	{
		Camera camera = GameObject.Find("camera_title").GetComponent<Camera>();
		Console.WriteLine("camera_title size " + camera.orthographicSize.ToString(CultureInfo.InvariantCulture) + " background " + camera.backgroundColor);
		general general1 = GameObject.Find("main_controler").GetComponent<general>();
		show_fields("pdata", general1.pdata);
		show_fields("save1", general1.save1);
		// root is printed on its own because load detached it from the title.
		show_object(parts["root"].transform, "");
		show_object(title1.transform, "");
	}
	static void show_fields(string label, object data)
	{
		// Arrays print in brackets, as in hiscore=[6500,0,0,0]; other values use their ToString.
		IEnumerable<string> values = data.GetType().GetFields().Select(f => f.GetValue(data) is Array a ? f.Name + "=[" + string.Join(",", a.Cast<object>()) + "]" : f.Name + "=" + f.GetValue(data));
		Console.WriteLine(label + ": " + string.Join(" ", values));
	}
	static void show_object(Transform t, string indent)
	{
		// An inactive object is skipped together with its whole subtree.
		if (!t.gameObject.activeSelf) return;
		Text text = t.GetComponent<Text>();
		// The Image's sprite wins; the SpriteRenderer is used only when there is no Image or its
		// sprite is null.
		Sprite sprite = t.GetComponent<Image>()?.sprite ?? t.GetComponent<SpriteRenderer>()?.sprite;
		// Text is quoted with newlines escaped so that each object stays on one line; an object
		// with neither text nor sprite prints an empty tail.
		string what = text != null ? "\"" + text.text.Replace("\n", "\\n") + "\"" : sprite?.name;
		Console.WriteLine(indent + t.gameObject.name + " " + t.localScale + " " + what);
		foreach (Transform child in t) show_object(child, indent + "  ");
	}
}
