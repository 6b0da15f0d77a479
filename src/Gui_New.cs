/*
 * Lists the lessons the player does not yet own as clickable cards, five to a page, inside the
 * shared border group. OnEnable recomputes the page count with GetMaxPage. Each OnGUI frame scales
 * the layout to the screen, blocks input while a message is open, and draws the page through
 * DisplayLessons. A card click either starts a store purchase through PurchasePremiumLesson or
 * hands the lesson index to Messege.PurchaseFree. The fields i and j are loop counters reused by
 * several methods.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Gui_New : MonoBehaviour
{
	public GUISkin interface_skin;
	private int rows = 5;
	private Rect lesson_rect;
	private float gap;
	private Rect temp_rect;
	private  int i;
	private  int j;
	public Texture2D cart_free;
	public  Texture2D cart_sell;
	private Rect noLessonsRect;
	public Texture2D noLessons;
	private Rect left_btn_rect;
	private Rect page_num_rect;
	private Rect right_btn_rect;
	private int max_page;
	private int cur_page;

    /// <summary>
    /// All rects are in reference coordinates relative to the border group. lesson_rect is 20
    /// narrower than the group, leaving a 10 margin on each side.
    /// </summary>
    public Gui_New()
    {
		rows = 5;
		lesson_rect = new Rect(10, 10, Gui_Main.border_rect.width - 20 , 130);
		gap = 5;
		noLessonsRect = new Rect((Conf.X - 40 - 450) * 0.5f, 80, 450, 200);
		left_btn_rect = new Rect(140, 690, 90, 85);
		page_num_rect = new Rect((Gui_Main.border_rect.width - 100) * 0.5f, 715, 100, 50);
		right_btn_rect = new Rect(Gui_Main.border_rect.width - 140 - 90, 690, 90, 85);
    }

	public virtual void  OnEnable ()
	{
		GetMaxPage();
	}
	
	public virtual void OnGUI()
	{
		GUI.skin = interface_skin;
		// Layout is written for a Conf.X by Conf.Y screen and stretched to the real one. For
		// example, Screen.width 1600 with Conf.X 800 doubles every x.
		GUI.matrix = Matrix4x4.TRS (Vector3.zero , Quaternion.identity , new Vector3 ((1f * Screen.width / Conf.X) , (1f * Screen.height / Conf.Y) , 1.0f)); 
		GUI.enabled = !Messege.on;
		GUI.BeginGroup(Gui_Main.border_rect);
		DisplayLessons();
		GUI.EndGroup();
	}

	public virtual void  DisplayLessons ()
	{
		// temp_rect restarts from lesson_rect each frame, and only its y changes per row.
		temp_rect = lesson_rect;
		int count_temp_rect = 0;
		// count_temp_rect counts only the lessons that pass both filters. Lessons skipped by the
		// filters take no slot on any page.
		for (i = 0; i < Data.local_lessons.Length; i ++) {
			if (Data.local_lessons[i].owned)
				continue ;
			
			if (Data.local_lessons[i].sell && Data.local_lessons[i].bundleTitle == null)
				continue ;
			
			
			// Only slots from cur_page*rows up to the next page boundary are drawn. For example,
			// with rows 5 and cur_page 1, count_temp_rect values 5 to 9 go to rows 0 to 4.
			if (count_temp_rect >= cur_page * rows && count_temp_rect < (cur_page + 1) * rows) {
				// Each row is 135 below the last, so row 2 sits at 10 + 2 * 135 = 280.
				temp_rect.y = lesson_rect.y + (count_temp_rect % rows) * (lesson_rect.height + gap);
				
				// The card background is drawn at 0.75 alpha, and opacity is restored before its
				// contents are drawn.
				GUI.color = new Color (1 , 1 , 1, 0.75f);
				if (GUI.Button (temp_rect , "" , "lesson_rect" )) {
					SoundControl.PlayClick ();
					// The click is handled inside the loop, so the index passed on is the current
					// array position i.
					if (Data.local_lessons[i].sell)
						PurchasePremiumLesson (i);
					else
						Messege.PurchaseFree(i);
				}
				GUI.color = new Color (1 , 1 , 1, 1);
				GUI.BeginGroup (temp_rect);
				
				GUI.DrawTexture(new Rect(40 , 15 , 150 , 100) , Data.local_lessons[i].picture);
				if (Data.local_lessons[i].sell) {
					GUI.Label (new Rect (200, 10 , 200 , 40 ) , "Bundle "+ Data.local_lessons[i].bundleID , "black_label");
					GUI.Label (new Rect (200, 55 , 400 , 80 ) , Data.local_lessons[i].bundleTitle , "dark_white_label");
					GUI.DrawTexture(new Rect(350 , 10 , 210 , 50) , cart_sell);
					// A price of 0 is shown as "N.A." instead of a number.
					if (Data.local_lessons[i].price != 0)
						GUI.Label (new Rect (480, 10, 70 , 50 ) , Data.local_lessons[i].price + "", "price");
					else
						GUI.Label (new Rect (485, 10, 70 , 50 ) , "N.A." , "price");
				}
				else {
					// The number comes from the array index, not the on-screen slot, so it keeps
					// gaps left by skipped lessons.
					GUI.Label (new Rect (200, 10 , 200 , 40 ) , "Lesson "+ (i + 1) , "black_label");
					GUI.Label (new Rect (200, 55 , 400 , 80 ) , Data.local_lessons[i].title , "dark_white_label");
					GUI.DrawTexture(new Rect(350 , 10 , 210 , 50) , cart_free);
					GUI.Label (new Rect (480, 10, 70 , 50 ) , "Free" , "price");
				}
				
				GUI.EndGroup();
			}
			count_temp_rect ++;
		}
		
		// The placeholder image appears only when every lesson was filtered out.
		if (count_temp_rect == 0)
			GUI.DrawTexture(noLessonsRect , noLessons);
		
		if (GUI.Button (left_btn_rect , "" , "left_btn"))
			LeftPage ();
		
		GUI.Label (page_num_rect , (cur_page + 1) + "/" + max_page , "page_num");
		
		if (GUI.Button (right_btn_rect , "" , "right_btn"))
			RightPage ();
	}
	
	/// <summary>
	/// Opens a "Connecting" message and then requests the product. The id is built from a prefix
	/// chosen by Conf.Type plus i + 1; for example, i = 2 with Type 1 gives "bundle03". Any other
	/// Type leaves id null.
	/// </summary>
	public static void  PurchasePremiumLesson (int i)
	{
		Messege.CreateMessege (-1 , "Connecting to server...");
		
		string id = null;
		if (Conf.Type == 0)
			id = "bundle" + (i + 1);
		else if (Conf.Type == 1)
			id = "bundle0" + (i + 1);
		else if (Conf.Type == 2)
			id = "bundle00" + (i + 1);
		
		IABAndroid.purchaseProduct (id);
	}

	public virtual void GetMaxPage ()
	{
		int count_not_owned = 0;
		for (i = 0; i < Data.local_lessons.Length; i ++) {
			// On Android, lessons marked for sale are left out of the count.
			if (Application.platform == RuntimePlatform.Android && Data.local_lessons[i].sell)
				continue ;
			if (!Data.local_lessons[i].owned)
				count_not_owned ++;
		}
		// This is ceiling division. With count_not_owned=0 it gives 1, so the label reads 1/1. For
		// example, 11 with rows 5 gives 3 pages.
		max_page = (count_not_owned - 1) / rows + 1;
		// If lessons became owned and the page count dropped so that cur_page equals max_page, the
		// view steps back one page.
		if (cur_page == max_page)
			cur_page --;
	}

	public virtual void  LeftPage ()
	{
		// Both page buttons stay in 0 to max_page - 1 and play the click sound only when the page
		// actually changes.
		if (cur_page > 0) {
			SoundControl.PlayClick ();
			cur_page --;
		}
	}

	public virtual void RightPage ()
	{
		if (cur_page < max_page - 1) {
			SoundControl.PlayClick ();
			cur_page ++;
		}
	}
}
