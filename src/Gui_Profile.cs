/*
 * Shows the player's profile page: level, experience bar, average star rating, lessons completed,
 * total play time, and rate and store links. Start lays out the five row rects once through
 * CaculatePosition. Each OnEnable recomputes the figures through CaculateProfile, and OnGUI draws
 * them every frame in the scaled border group. StoreTest draws StoreKit debug buttons that write
 * their results into the static test string.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class Gui_Profile : MonoBehaviour
{
	public GUISkin	interface_skin;
	private int required_exp;
	private int next_exp;
	private int avg_score = 0;
	private int lessons_com = 0;
	[System.NonSerialized]
	public static float	total_time = 0;
	private string 		total_time_show;
	private int i;
	private int j;
	public Texture2D 	star_on;
	public Texture2D 	star_off;
	public Texture2D 	exp_border;
	public Texture2D 	exp_bar;
	public Texture2D 	profileBg;
	private Rect 		profileRect;
	private Rect		rateRect;
	private Rect		moreRect;
	private Rect		restoreRect;
	[System.NonSerialized]
	public static string test = "0";
	private Rect		start_pos2;
	private float		gap;
	private Rect[]		line2;

    public Gui_Profile()
    {
		profileRect = new Rect(0, 0, Conf.X - 40 ,Conf.Y - 180);
		rateRect = new Rect(60, 660, 220, 80);
		// Placing x at Conf.X - 40 - 60 - 220 leaves a 60 gap on the right, mirroring rateRect's
		// 60 left margin.
		moreRect = new Rect(Conf.X - 220 - 60 - 40, 660, 220, 80);
		restoreRect = new Rect((Conf.X - 334) * 0.5f, 500, 334, 143);
		start_pos2 = new Rect(300,50,200,80);
		gap = 7;
		// The five rows hold, in order, the level, the experience bar, the stars, the lesson count
		// and the time.
		line2 = new Rect[5];
    }
	
	public virtual void Start ()
	{
		CaculatePosition ();
	}

	public virtual void  OnEnable ()
	{
		CaculateProfile();
	}
	
	public virtual void  OnGUI ()
	{
		GUI.skin = interface_skin;
		GUI.matrix = Matrix4x4.TRS (Vector3.zero , Quaternion.identity , new Vector3 ((1f * Screen.width / Conf.X) , (1f * Screen.height / Conf.Y) , 1.0f)); 
		GUI.enabled = !Messege.on;
		GUI.BeginGroup(Gui_Main.border_rect);
		ShowProfile();
		GUI.EndGroup();
	}

	public virtual void ShowProfile ()
	{
		
		GUI.DrawTexture (profileRect , profileBg);
		
		GUI.Label (line2[0] , ((Data.cur_level + 1) + ""));
		GUI.Label (line2[1] , exp_border);
		// The group clips the full-width bar to cur_exp / required_exp of 250. For example, 30 of
		// 120 shows 62.5.
		GUI.BeginGroup (new Rect (line2[1].x , line2[1].y , (Data.cur_exp) * line2[1].width / required_exp , line2[1].height));
		GUI.Label (new Rect (0 , 0 , line2[1].width , line2[1].height) , exp_bar);
		GUI.EndGroup();
		// avg_score 3 lights three stars and leaves two off, and any value of 5 or more lights all
		// five.
		for (j = 0; j < 5; j ++)
			if (avg_score > j)
				GUI.DrawTexture (new Rect (line2[2].x + j * 40 , line2[2].y , 40 , 40) , star_on);
			else
				GUI.DrawTexture (new Rect (line2[2].x + j * 40 , line2[2].y , 40 , 40) , star_off);
		GUI.Label (line2[3] , lessons_com + "/" + Data.local_lessons.Length);
		GUI.Label (line2[4] , total_time_show);
		
		if (GUI.Button (rateRect , "" , "btnRate"))
			RateApp.Rate ();
	    if (GUI.Button (moreRect , "" , "btnMore"))
			More(); 
			
		
	}
	
	public virtual void CaculatePosition ()
	{
		Rect t = start_pos2;
		// Starting one step above means the first loop increment lands on start_pos2, giving rows
		// at y 50, 137, 224, 311 and 398.
		t.y -= (start_pos2.height + gap);
		
		for (i = 0; i < line2.Length; i ++) {
			t.y += (t.height + gap);
			line2[i] = t;
		}
		
		// The bar row is resized only after the loop, so its y position is unchanged.
		line2[1].width = 250;
		line2[1].height = 40;
	}

	public virtual void  CaculateProfile ()
	{
		total_time_show = Com_Func.SecsToTime (total_time);
		
		// Required experience grows linearly with level. For example, initial 100, increment 20
		// and level 3 give 160.
		required_exp = Conf.exp_initial + Conf.exp_incre * Data.cur_level;
		int total_best = 0;
		lessons_com = 0;
		// Only owned lessons count. Bests of 5, 4 and 0 give total_best 9 and lessons_com 2, so
		// integer division yields 4.
		for (i = 0; i < Data.local_lessons.Length; i ++) {
			if (!Data.local_lessons[i].owned)
				continue ;
			if (Data.local_lessons[i].best > 0)
				lessons_com ++;
			total_best += Data.local_lessons[i].best;
		}
		// This branch avoids dividing by zero when no owned lesson has a best above 0.
		if (lessons_com == 0)
			avg_score = 0;
		else
			avg_score = total_best / lessons_com;
	}

	public virtual void More()
	{
		SoundControl.PlayClick ();
		// Each platform opens its own store search, and other platforms do nothing.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			Application.OpenURL("itms://itunes.com/apps/calratro");
		else if (Application.platform == RuntimePlatform.Android)
			Application.OpenURL("market://search?q=calratro"); 
	}
	
	public virtual void Restore ()
	{
		Messege.CreateMessege (-1 , "Connecting to server...");
		
		StoreKitBinding.restoreCompletedTransactions();
	}

	public virtual void StoreTest ()
	{
		float y = 10;
		float x = 20;
		float w = 300;
		if (GUI.Button (new Rect (x , y + 10, w , 40) , "Get Product Data")) {
			// Both product ids are passed as a single comma-separated string.
			string pDat = "006,0011";
			StoreKitBinding.requestProductData (pDat);
		}
		
		if (GUI.Button (new Rect (x , y + 70, w , 40) , "Get Local Transactions")) {
			List<StoreKitTransaction> trans = StoreKitBinding.getAllSavedTransactions();
			// The count is appended without a trailing newline, so the first ID follows on the
			// same line.
			test += "\ntotal transaction received: " + trans.Count;
			foreach (StoreKitTransaction t in trans) {
				test += "ID: " + t.productIdentifier + "\n";
			}
		}
		
		if (GUI.Button (new Rect (x , y + 230, w , 40) , "Restore Transactions")) {
			StoreKitBinding.restoreCompletedTransactions();
		}	
		
		if (GUI.Button (new Rect (x , y + 130, w , 40) , "Purchase Product 1")) {
			StoreKitBinding.purchaseProduct("006" , 1);
		}
		
		if (GUI.Button (new Rect (x + 420, y + 130, 100 , 40) , "Clear")) {
			test = "";
		}
		
		GUI.Label (new Rect (20 , y + 270 , 600 , 600) , test , "debug");
	}
}
