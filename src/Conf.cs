/*
 * Static configuration read by the other scripts: the reference screen size for GUI scaling,
 * PlayerPrefs key names, the version string and per-app tables chosen by Type.
 */
using UnityEngine;

public class Conf : MonoBehaviour 
{
	/// <summary>
	/// Each OnGUI shown scales by Screen size divided by X and Y, so every layout rect is written
	/// in 640 by 960 units.
	/// </summary>
	public static float X = 640;
	public static float Y = 960;
	
	public static int exp_initial = 60;
	public static int exp_incre = 20;
	
	public static int[] stars_level = new int[]{0, 20, 40, 60, 80};
	public static int Star_To_Exp = 20;
	
	/// <summary>
	/// Pref_Own and Pref_Best get a lesson index appended, as in "Pref_Own3", which gives one saved
	/// key per lesson.
	/// </summary>
	public static string Pref_Own = "Pref_Own";
	public static string Pref_Best = "Pref_Best";
	public static string Pref_Level = "Pref_Level";
	public static string Pref_Exp = "Pref_Exp";
	
	public static string Pref_Time = "Pref_Time";
	public static string Pref_Rated = "Pref_Rated";
	public static string Pref_Rated_Version = "Pref_Rated_Version";
	
	/// <summary>
	/// RateApp compares this with the version stored at rating time, so changing it makes rated
	/// start false again.
	/// </summary>
	public static string Version = "1.7.0";
	
	/// <summary>
	/// Indexes iPhoneAd, iPhoneLink, androidLink and leaderboardId, which have three entries each,
	/// so it must stay between 0 and 2.
	/// </summary>
	public static int Type = 1;
	
	public static string[] iPhoneAd = new string[]
	{
		"ADMOB_PUBLISHER_ID_0",
		"ADMOB_PUBLISHER_ID_1",
		"ADMOB_PUBLISHER_ID_2"
	};
	public static string[] iPhoneLink =
	{
		"https://userpub.itunes.apple.com/WebObjects/MZUserPublishing.woa/wa/addUserReview?id=APP_STORE_ID_0&type=Purple+Software",
		"https://userpub.itunes.apple.com/WebObjects/MZUserPublishing.woa/wa/addUserReview?id=APP_STORE_ID_1&type=Purple+Software",
		"https://userpub.itunes.apple.com/WebObjects/MZUserPublishing.woa/wa/addUserReview?id=APP_STORE_ID_2&type=Purple+Software"
	};
	public static string[] androidLink = 
	{
		"https://userpub.itunes.apple.com/WebObjects/MZUserPublishing.woa/wa/addUserReview?id=APP_STORE_ID_0&type=Purple+Software",
		"market://details?id=com.calratro.learnenglish",
		"https://userpub.itunes.apple.com/WebObjects/MZUserPublishing.woa/wa/addUserReview?id=APP_STORE_ID_2&type=Purple+Software"
	};
	public static string[] leaderboardId =
	{
		"learnchinese_leaderboard",
		"learnenglish_leaderboard",
		"learnjapanese_leaderboard"
	};
	
	public static string androidPublicKey = "ANDROID_BILLING_PUBLIC_KEY";
	
	
}
