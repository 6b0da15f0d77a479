/*
 * Tracks whether the player has rated the current version, and opens the platform's store page
 * when they agree to rate.
 */
using UnityEngine;

public class RateApp : MonoBehaviour 
{
	public static bool rated;
	public static string Pref_Rated_Version = "Pref_Rated_Version";
	
	// Use this for initialization
	public void Start()
	{
		var version = PlayerPrefs.GetString(Pref_Rated_Version, "null");
		// The stored version defaults to "null", so rated starts true only after Rate has run
		// under the same Conf.Version.
		if(version == Conf.Version)
			rated = true;
	}
	
	public static void Rate()
	{
		rated = true;
		PlayerPrefs.SetString(Pref_Rated_Version, Conf.Version);
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			Application.OpenURL(Conf.iPhoneLink[Conf.Type]);
		else if(Application.platform == RuntimePlatform.Android)
			Application.OpenURL(Conf.androidLink[Conf.Type]);
	}
}
