/*
 * Static helpers for a random sort comparison and for converting between hours, minutes and
 * seconds and either a seconds total or a display string.
 */
using UnityEngine;

public class Com_Func : MonoBehaviour 
{
	public static int randomSort(object a, object b)
	{
		// digit is 0 to 9. Odd digits give a nonzero result (1, 3 and 5 give -1; 7 and 9 give 1),
		// and even digits give 0, so digit 7 returns 1.
		int digit = (int)(Random.value * 10);
		int odd = digit % 2;
		int sign = digit <= 5 ? -1: 1;
		return odd * sign;
	}
	
	public static float TimeToSeconds(int _h, int _m, int _s, int _o)
	{
		return _h * 3600 + _m * 60 + _s + _o * 0.001f;
	}
	
	public static string SecsToTime(float _secs)
	{
		int[] time = new int[3];
		string text = null;
		// 3725 seconds splits into 1, 2 and 5 and yields "01 h:02 m:05 s". The hours part is left
		// out when it is zero, so 125 gives "02 m:05 s".
		time[0] = (int)(_secs / 3600);
		time[1] = (int)((_secs % 3600) / 60);
		time[2] = (int)(_secs % 60);
		if(time[0] != 0)
		{
			if(time[0] < 10)
				text += "0" + time[0] + " h:";
			else
				text += time[0] + " h:";
		}
		if(time[1] < 10)
			text += "0" + time[1] + " m:";
		else
			text += time[1] + " m:";
		if(time[2] < 10)
			text += "0" + time[2] + " s";
		else
			text += time[2] + " s";		
		return text;
	}
}
