/*
 * Draws the owned lessons as pages of five rows, each with stars and page buttons, and starts a
 * lesson when its row is tapped. Lessons that are not owned take no row and do not count toward
 * pages.
 */
using UnityEngine;

public class Gui_Lessons : MonoBehaviour 
{
	public GUISkin interface_skin;
	public GameObject lesson_prefab;
	private int rows = 5;
	private Rect lesson_rect, temp_rect;
	private float gap = 5;
	private int i, j;
	
	public Texture2D star_on, star_off;
	
	private Rect left_btn_rect, page_num_rect, right_btn_rect;
	
	private int max_page, cur_page;
	
	public Gui_Lessons()
	{
		// Built in the constructor from Gui_Main.border_rect, so that rect must already hold its
		// size when this component is created.
		lesson_rect = new Rect(10, 10, Gui_Main.border_rect.width - 20, 130);
		left_btn_rect = new Rect(140, 690, 90, 85);
		page_num_rect = new Rect((Gui_Main.border_rect.width - 100) * 0.5f, 715, 100, 50);
		right_btn_rect = new Rect(Gui_Main.border_rect.width - 140 - 90, 690, 90, 85);
	}
	
	public void OnEnable()
	{
		GetMaxPage();
	}
	
	public void OnGUI()
	{
		GUI.skin = interface_skin;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1.0f * Screen.width / Conf.X, 1.0f * Screen.height / Conf.Y, 1.0f));
		
		// Blocks every button here while the Messege window is open.
		GUI.enabled = !Messege.on;
		
		GUI.BeginGroup(Gui_Main.border_rect);
		
		DisplayLessons();
		
		GUI.EndGroup();
	}
	
	public void DisplayLessons()
	{
		temp_rect = lesson_rect;
		int count_temp_rect = 0;
		for(i = 0; i < Data.local_lessons.Length; i++)
		{
			if(!Data.local_lessons[i].owned)
				continue;
			// count_temp_rect is the lesson's position among owned lessons only. With five rows,
			// page 1 shows owned positions 5 to 9.
			if(count_temp_rect >= cur_page * rows && count_temp_rect < (cur_page + 1) * rows)
			{
				// Row y is 10 plus (position mod 5) times 135, so the third row of a page sits at
				// y 280.
				temp_rect.y = lesson_rect.y + (count_temp_rect % rows) * (lesson_rect.height + gap);
				GUI.color = new Color(1, 1, 1, 0.75f);
				if(GUI.Button(temp_rect, "", "lesson_rect"))
					StartLesson(i);
				GUI.color = new Color(1, 1, 1, 1);
				GUI.BeginGroup(temp_rect);
				GUI.DrawTexture(new Rect(40, 15, 150, 100), Data.local_lessons[i].picture);
				GUI.Label(new Rect(200, 10, 200, 40), "Lesson " + (i + 1), "black_label");
				GUI.Label(new Rect(200, 55, 400, 80), Data.local_lessons[i].title, "dark_white_label");
				// best is the star count, so best 3 lights the first three of the five stars.
				for(j = 0; j < 5; j++)
					if(Data.local_lessons[i].best > j)
						GUI.DrawTexture(new Rect(360 + j * 40, 10, 40, 40), star_on);
					else
						GUI.DrawTexture(new Rect(360 + j * 40, 10, 40, 40), star_off);
				GUI.EndGroup();
			}
			count_temp_rect++;
		}
		
		if(GUI.Button(left_btn_rect, "", "left_btn"))
			LeftPage();
		GUI.Label(page_num_rect, (cur_page + 1) + "/" + max_page, "page_num");
		if(GUI.Button(right_btn_rect, "", "right_btn"))
			RightPage();
	}
	
	public void StartLesson(int _id)
	{
		SoundControl.PlayClick();
		Gui_PlayLesson.cur_play_id = _id;
		Instantiate(lesson_prefab);
		// Gui_Main and this list stay disabled until Messege.ExitToMain enables them again.
		GetComponent<Gui_Main>().enabled = false;
		this.enabled = false;
	}
	
	public void GetMaxPage()
	{
		int count_owned = 0;
		for(i = 0; i < Data.local_lessons.Length; i++)
			if(Data.local_lessons[i].owned)
				count_owned++;
		// Seven owned lessons give (7-1)/5+1 = 2 pages. With none owned, integer division
		// truncates -1/5 to 0, which still gives one page.
		max_page = (count_owned - 1) / rows + 1;
	}
	
	public void LeftPage()
	{
		if(cur_page > 0)
			cur_page--;
	}
	public void RightPage()
	{
		if(cur_page < max_page - 1)
			cur_page++;
	}
}
