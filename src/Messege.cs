/*
 * Shows a single modal dialog driven by static state. CreateMessege or PurchaseFree set the text
 * and a method code and turn on to true, and OnGUI draws the window while on stays true. The
 * method code decides which buttons appear and what YES does.
 */
using UnityEngine;

public class Messege : MonoBehaviour 
{
	private Rect rect;
	public GUISkin interface_skin;
	public static bool on;
	public static string messege;
	public static int method;
	public static int purchase_id;
	private Rect single_btn_rect, two_btn_rect1, two_btn_rect2;
	
	public Messege()
	{
		rect = new Rect(50, 240, Conf.X - 100, 300);
		single_btn_rect = new Rect((rect.width - 120) * 0.5f, 200, 120, 50);
		two_btn_rect1 = new Rect((rect.width - 120) * 0.5f - 100, 200, 120, 50);
		two_btn_rect2 = new Rect((rect.width - 120) * 0.5f + 100, 200, 120, 50);
	}
	
	public void OnGUI()
	{
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1.0f * Screen.width / Conf.X, 1.0f * Screen.height / Conf.Y, 1.0f));
		GUI.skin = interface_skin;
		// Negative depth draws this window above the other GUI scripts.
		GUI.depth = -10;
		if(on) rect = GUI.Window(0, rect, MessegeWindow, "");
	}

	public void MessegeWindow(int windowID)
	{
		GUI.Label(new Rect(20, 20, rect.width - 40, 140), messege, "messege");
		// Method -1 shows the text with no buttons, 0 shows OK, and any other code shows YES and
		// NO.
		if(method == -1)
			return;
		if(method == 0)
		{
			if(GUI.Button(single_btn_rect, "OK"))
			{
				SoundControl.PlayClick();
				on = false;
			}
		}
		else
		{
			if(GUI.Button(two_btn_rect1, "YES"))
			{
				SoundControl.PlayClick();
				YesActions();
			}
			if(GUI.Button(two_btn_rect2, "NO"))
			{
				SoundControl.PlayClick();
				NoActions();
			}
		}
	}
	
	public static void YesActions()
	{
		// Codes other than 1, 2, 3 and 99 only close the dialog.
		on = false;
		// Exit to main
		if(method == 1)
			ExitToMain();
		// Take Test
		else if(method == 2)
			TakeTest();
		// Rate
		else if(method == 3)
			RateApp.Rate();
		// Purchase
		else if(method == 99)
			PurchaseSuccess(purchase_id);
	}
	
	public static void NoActions()
	{
		on = false;
		if(method == 3)
			RateApp.rated = true;
	}
	
	public static void ExitToMain()
	{
		on = false;
		// Finds objects by name, so a "PlayLesson(Clone)" object and an "Interface" object must
		// exist. It re-enables the two components that Gui_Lessons.StartLesson disabled.
		Destroy(GameObject.Find("PlayLesson(Clone)"));
		GameObject.Find("Interface").GetComponent<Gui_Main>().enabled = true;
		GameObject.Find("Interface").GetComponent<Gui_Lessons>().enabled = true;
	}
	
	public static void TakeTest()
	{
		GameObject.Find("PlayLesson(Clone)").GetComponent<Gui_PlayLesson>().InitialTest();
	}
	
	public static void CreateMessege(int _method, string _msg)
	{
		on = true;
		method = _method;
		messege = _msg;
	}
	
	public static void PurchaseFree(int _id)
	{
		on = true;
		method = 99;
		purchase_id = _id;
		messege = "Do you want to add Lesson " + (_id + 1) + " for Free?";
	}
	
	public static void PurchaseSuccess(int _id)
	{
		if(!Data.local_lessons[_id].sell)
			on = false;
		
		if(Data.local_lessons[_id].sell)
		{
			// For a bundle, each index in bundleContent is marked owned and saved. Lesson 5, for
			// example, unlocks lessons 2 to 5 and writes Pref_Own2 through Pref_Own5.
			for(int i = 0; i < Data.local_lessons[_id].bundleContent.Length; i++)
			{
				Data.local_lessons[Data.local_lessons[_id].bundleContent[i]].owned = true;
				PlayerPrefs.SetInt(Conf.Pref_Own + Data.local_lessons[_id].bundleContent[i], 1);
			}
		}
		else
		{
			Data.local_lessons[_id].owned = true;
			PlayerPrefs.SetInt(Conf.Pref_Own + _id, 1);
		}
		GameObject.Find("Interface").GetComponent<Gui_New>().GetMaxPage();
	}
}
