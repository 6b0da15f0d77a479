// The start: builds the scene that Unity would load (the scene file is not among the scripts) from the
// game's own classes and blank placeholder assets named for what they are, then runs the engine
// stand-in on the console. "IPhonePlayer" as the argument runs it as on an iPhone; Android otherwise.
using UnityEngine;

public static class Scene
{
	public static void Main(string[] args)
	{
		if (args.Length > 0 && args[0] == "IPhonePlayer")
			Application.platform = RuntimePlatform.IPhonePlayer;
		Build();
		Engine.Run();
	}

	public static void Build()
	{
		AudioSource audio = new GameObject("Main Camera").AddComponent<AudioSource>();
		GUISkin skin = Asset<GUISkin>("interface_skin");
		Texture2D star_on = Asset<Texture2D>("star_on"), star_off = Asset<Texture2D>("star_off");
		Texture2D exp_border = Asset<Texture2D>("exp_border"), exp_bar = Asset<Texture2D>("exp_bar");

		GameObject lesson = Engine.Prefab("PlayLesson");
		Gui_PlayLesson play = lesson.AddComponent<Gui_PlayLesson>();
		play.interface_skin = skin;
		play.sound_notify = new AudioClip[] { Asset<AudioClip>("correct_notify"), Asset<AudioClip>("wrong_notify") };
		play.bg_pics = new Texture2D[] { Asset<Texture2D>("bg_chinese"), Asset<Texture2D>("bg_english"), Asset<Texture2D>("bg_japanese") };
		play.correct_pic = new Texture2D[] { Asset<Texture2D>("correct_mark"), Asset<Texture2D>("wrong_mark") };
		play.star_on = star_on;
		play.star_off = star_off;
		play.exp_border = exp_border;
		play.exp_bar = exp_bar;

		GameObject ui = new GameObject("Interface");
		Data data = ui.AddComponent<Data>();
		data.ios_admob = Engine.Prefab("ios_admob");
		data.android_admob = Engine.Prefab("android_admob");
		ui.AddComponent<GameCenterControl>();
		ui.AddComponent<Gui_Main>().interface_skin = skin;
		// The three tabs start disabled: Gui_Main opens one once Data.Start has filled the lessons.
		Gui_Lessons lessons = ui.AddComponent<Gui_Lessons>();
		lessons.enabled = false;
		lessons.interface_skin = skin;
		lessons.lesson_prefab = lesson;
		lessons.star_on = star_on;
		lessons.star_off = star_off;
		Gui_New add = ui.AddComponent<Gui_New>();
		add.enabled = false;
		add.interface_skin = skin;
		add.cart_free = Asset<Texture2D>("cart_free");
		add.cart_sell = Asset<Texture2D>("cart_sell");
		add.noLessons = Asset<Texture2D>("noLessons");
		Gui_Profile profile = ui.AddComponent<Gui_Profile>();
		profile.enabled = false;
		profile.interface_skin = skin;
		profile.star_on = star_on;
		profile.star_off = star_off;
		profile.exp_border = exp_border;
		profile.exp_bar = exp_bar;
		profile.profileBg = Asset<Texture2D>("profileBg");
		ui.AddComponent<Messege>().interface_skin = skin;
		SoundControl sound = ui.AddComponent<SoundControl>();
		sound.audio_effect_var = audio;
		sound.click_var = Asset<AudioClip>("click");
		sound.tab_var = Asset<AudioClip>("tab");
		ui.AddComponent<RateApp>();
		ui.AddComponent<Custom_IABAndroidEventListener>();
	}

	static T Asset<T>(string name) where T : Object, new()
	{
		T asset = new T();
		asset.name = name;
		return asset;
	}
}
