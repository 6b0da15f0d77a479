/*
 * Loads the saved profile and lesson state from PlayerPrefs into static fields at startup, then
 * sets up store billing and ads, and on iPhone starts sign-in through GameCenterControl. The
 * lessons live in the static local_lessons array, which Gui_Lessons and Messege read and change
 * directly.
 */
using UnityEngine;

public class Data : MonoBehaviour 
{
	public static Lesson[] local_lessons = new Lesson[12];
	public static int cur_level, cur_exp;
	public static int total_time;
	/// <summary>
	/// One shared loop counter, used by both loops in InitialLocalLessons.
	/// </summary>
	int i;
	
	public GameObject ios_admob, android_admob;
	
	public GameCenterControl gcc;
	
	public static string[] productIdentifiers = 
	{
		"6,11,15,20,24",
		"06,011,015,020,024",
		"006,0011,0015,0020,0024"
	};
	public static bool have_product;

	public void Start()
	{
		InitialProfile();
		InitialLocalLessons();
		InitialStorePurchase();
		InitialAdmob();
		// The seed is the current second plus the current minute, so it only ranges from 0 to 118.
		Random.seed = System.DateTime.Now.Second + System.DateTime.Now.Minute;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			gcc = GetComponent<GameCenterControl>();
			gcc.UserAuthenticate();
		}
	}
	
	public void InitialProfile()
	{
		cur_level = PlayerPrefs.GetInt(Conf.Pref_Level, 0);
		cur_exp = PlayerPrefs.GetInt(Conf.Pref_Exp, 0);
		// The saved play time is written to Gui_Profile's static field, not to total_time in this
		// class.
		Gui_Profile.total_time = PlayerPrefs.GetFloat(Conf.Pref_Time, 0);
	}
	
	public void InitialLocalLessons()
	{
		Texture2D[] picture = new Texture2D[local_lessons.Length];
		// Each thumbnail loads from the resource path "Picture/<index>/1", so lesson 4 uses
		// "Picture/4/1".
		for(i = 0; i < local_lessons.Length; i++)
			picture[i] = (Texture2D)Resources.Load("Picture/" + i + "/1", typeof(Texture2D));
		local_lessons[0] = new Lesson("Animals - Dog, Cat, Fish, Pig, Mouse, Duck...", picture[0], false);
		local_lessons[1] = new Lesson("Numbers - One, Two, Three, Four, Five...", picture[1], false);
		local_lessons[2] = new Lesson("Fruits - Apple, Watermelon, Tomato, Orange, Banana...", picture[2], true);
		local_lessons[3] = new Lesson("Transports - Car, Bicycle, Motorbike, Train, Airplane...", picture[3], true);
		local_lessons[4] = new Lesson("Electronics - Television, Laptop, Camera, Printer, Mobile Phone...", picture[4], true);
		local_lessons[5] = new Lesson("Food - Salad, Pizza, Hamburger, Bread, Cake...", picture[5], true);
		// Lessons 5 and 10 also describe a bundle. bundleContent holds zero-based indices, so
		// {2,3,4,5} are the lessons shown as 3 to 6.
		local_lessons[5].bundleID = "A";
		local_lessons[5].bundleTitle = "Lesson bundle contains 4 \nnew lessons (3 to 6).";
		local_lessons[5].bundleContent = new int[]{2,3,4,5};
		local_lessons[6] = new Lesson("Body - Face, Eye, Nose, Mouth, Teeth...", picture[6], false);
		local_lessons[7] = new Lesson("Stationery - Pencil, Book, Eraser, Glue, Pen...", picture[7], true);
		local_lessons[8] = new Lesson("Nature - Sun, Moon, Earth, Flowers, Tree...", picture[8], true);
		local_lessons[9] = new Lesson("Furniture - Sofa, Bed, Stairs, Dustbin, Tea Cup...", picture[9], true);
		local_lessons[10] = new Lesson("Countries - USA, China, Japan, Germany, Canada...", picture[10], true);
		local_lessons[10].bundleID = "B";
		local_lessons[10].bundleTitle = "Lesson bundle contains 4 \nnew lessons (8 to 11).";
		local_lessons[10].bundleContent = new int[]{7,8,9,10};
		local_lessons[11] = new Lesson("Animals 2 - Eagle, Rooster, Peacock, Buffalo, Spider...", picture[11], false);
		
		for(i = 0; i < local_lessons.Length; i++)
		{
			// Saved values override what the constructor set: best comes from Pref_Best+i, and
			// owned is true only when Pref_Own+i is 1. sell is cleared for every lesson, which
			// sends Messege.PurchaseSuccess down its single-lesson branch.
			local_lessons[i].best = PlayerPrefs.GetInt(Conf.Pref_Best + i, 0);
			local_lessons[i].sell = false;
			local_lessons[i].owned = PlayerPrefs.GetInt(Conf.Pref_Own + i, 0) == 1;
		}
	}
	
	public void InitialStorePurchase()
	{
		IABAndroid.init(Conf.androidPublicKey);
	}
	
	public void InitialAdmob()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Conf.Type chooses the iPhone ad id, and init runs before the ad prefab is created.
			AdMobBinding.init(Conf.iPhoneAd[Conf.Type]);
			Instantiate(ios_admob);
		}
		else if(Application.platform == RuntimePlatform.Android)
			Instantiate(android_admob);
	}
}
