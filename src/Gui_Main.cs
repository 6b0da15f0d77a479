using UnityEngine;

[System.Serializable]
public class Gui_Main : MonoBehaviour
{
	public GUISkin interface_skin;
	// The area that the Lessons, New and Profile tabs lay out in, below the tab buttons.
	[System.NonSerialized]
	public static Rect border_rect = new Rect(20, 160, Conf.X - 40, Conf.Y - 180);
	private string[] tabs = new string[] {"Lessons", "New", "Profile"};
	private Rect tab_rect = new Rect(20, 40, (Conf.X - 40) / 3, 100);
	private int i;

	// Data.Start, before this one, has filled the lessons that the tabs read when enabled.
	public virtual void Start ()
	{
		ShowTab(0);
	}

	public virtual void OnGUI ()
	{
		GUI.skin = interface_skin;
		GUI.matrix = Matrix4x4.TRS (Vector3.zero , Quaternion.identity , new Vector3 ((1f * Screen.width / Conf.X) , (1f * Screen.height / Conf.Y) , 1.0f)); 
		GUI.enabled = !Messege.on;
		for (i = 0; i < tabs.Length; i ++) {
			if (GUI.Button (new Rect (tab_rect.x + i * tab_rect.width , tab_rect.y , tab_rect.width , tab_rect.height) , tabs[i])) {
				SoundControl.PlayTab ();
				ShowTab (i);
			}
		}
	}

	public virtual void ShowTab (int _tab)
	{
		GetComponent<Gui_Lessons>().enabled = _tab == 0;
		GetComponent<Gui_New>().enabled = _tab == 1;
		GetComponent<Gui_Profile>().enabled = _tab == 2;
	}
}
