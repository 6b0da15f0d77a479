/*
 * Wraps Unity's Social API to sign in the local user, report scores and load leaderboard scores,
 * logging each step to the console and appending it to the static debug string Gui_Profile.test.
 * Each of these requests is asynchronous, and its outcome arrives in a matching callback method.
 */
using UnityEngine;

public class GameCenterControl : MonoBehaviour 
{
	/// <summary>
	/// Kept static so that DidLoadLeaderboard can read the scores of the board DoLeaderboard
	/// created. A second DoLeaderboard before the callback replaces it.
	/// </summary>
	public static UnityEngine.SocialPlatforms.ILeaderboard m_Leaderboard;
	
	public void UserAuthenticate()
	{
		Debug.Log("Start Authenticate");
		
		// Sign-in is skipped when the user is already authenticated, and then
		// ConfirmUserAuthenticated does not run.
		if (Social.localUser.authenticated == false)
		{
			// This call needs to be made before we can proceed to other calls in the Social API
			Social.localUser.Authenticate(success => ConfirmUserAuthenticated(success));
		}
	}
	
	// This function gets called when Authenticate completes
	// Note that if the operation is successful, Social.localUser will contain data from the server. 
	public void ConfirmUserAuthenticated(bool success)
	{
		if (success)
		{
			Debug.Log ("Authentication successful");
			string userInfo = "Username: " + Social.localUser.userName + 
				"\nUser ID: " + Social.localUser.id + 
				"\nIsUnderage: " + Social.localUser.underage;
			Debug.Log (userInfo);
		}
		else
			Debug.Log ("Authentication failed");
	}
	
	public static void ReportScore(long score, string leaderboardID)
	{
		Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
		Gui_Profile.test += "Reporting score " + score + " on leaderboard " + leaderboardID;
		Social.ReportScore(score, leaderboardID, success => ConfirmScore(success));
	}
	
	public static void ConfirmScore(bool success)
	{
		Debug.Log(success ? "Reported score successfully" : "Failed to report score");
		Gui_Profile.test += (success ? "successfully " : "Failed ");
	}
	
	public static void DoLeaderboard()
	{
		m_Leaderboard = Social.CreateLeaderboard();
		// The board id comes from Conf.leaderboardId, chosen by Conf.Type.
		m_Leaderboard.id = Conf.leaderboardId[Conf.Type];
        m_Leaderboard.LoadScores(result => DidLoadLeaderboard(result));
		Gui_Profile.test += "try to load leaderboard";
	}
	public static void DidLoadLeaderboard(bool result)
	{
		if (result)
		{
			Debug.Log("Received " + m_Leaderboard.scores.Length + " scores");
			Gui_Profile.test += "Received " + m_Leaderboard.scores.Length + " scores";
			
			// Each score is appended to the debug string in its string form.
			foreach (UnityEngine.SocialPlatforms.IScore score in m_Leaderboard.scores)
			{
				Debug.Log(score);
				Gui_Profile.test += score;
			}
		}
		else
		{
			Gui_Profile.test += "Failed to load leaderboard";
		}
	}
}
