/*
 * Tests the scoring, time format, lesson paging, billing and rating-prompt rules, both through the
 * played scene and by direct calls on its scripts.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class Rules : Play
{
	[Fact]
	public void Stars_follow_accuracy_and_exp_follows_the_best_stars_with_level_ups()
	{
		Own(0);
		Start();
		// wrong answers, stars, exp added, level, exp after
		foreach (var (wrong, stars, added, level, exp) in new[] { (4, 3, 60, 1, 0), (0, 5, 40, 1, 40), (2, 4, 5, 1, 45), (0, 5, 10, 1, 55) })
		{
			TakeTest();
			Answer(wrong);
			Assert.Equal(stars, Regex.Matches(Screen, "star_on").Count);
			Assert.Contains("Exp + " + added + "!", Screen);
			Assert.Equal((level, exp), (Data.cur_level, Data.cur_exp));
			Complete();
		}
		// Of the 3, 5, 4 and 5 stars earned, the highest is the one kept as best.
		Assert.Equal(5, PlayerPrefs.GetInt(Conf.Pref_Best + 0, 0));
	}

	[Fact]
	public void SecsToTime_pads_each_part_and_shows_hours_only_when_there_are_some()
	{
		Assert.Equal("00 m:59 s", Com_Func.SecsToTime(59));
		// 3725 seconds is 1 h, 2 m and 5 s.
		Assert.Equal("01 h:02 m:05 s", Com_Func.SecsToTime(3725));
		Assert.Equal("10 h:10 m:10 s", Com_Func.SecsToTime(36610));
	}

	[Fact]
	public void New_steps_back_a_page_when_adding_empties_the_last_one()
	{
		Own(0, 1, 2, 3, 4, 5);
		Start();
		Click("New");
		Click("right_btn");
		Assert.Contains("2/2", Screen);
		Click("Lesson 12");
		// Confirming Lesson 12 leaves a single page, so the view moves from page 2 back to page 1.
		Click("YES");
		Assert.Contains("1/1", Screen);
		Assert.Contains("Lesson 7  Body", Screen);
	}

	[Fact]
	public void Billing_cancel_closes_the_box_and_success_adds_the_lesson_or_its_bundle()
	{
		Start();
		var listener = GameObject.Find("Interface").GetComponent<Custom_IABAndroidEventListener>();
		Messege.CreateMessege(-1, "Connecting to server...");
		listener.purchaseCancelledEvent("bundle06");
		Engine.Frame(0.1f);
		// Cancelling while the box is open removes its frame.
		Assert.DoesNotContain("=====", Screen);
		listener.purchaseSucceededEvent("bundle06");
		Engine.Frame(0.1f);
		Assert.Contains("You have added Lesson bundle A succesfully.", Screen);
		Assert.True(Data.local_lessons[5].owned);
		Data.local_lessons[10].sell = true;
		listener.purchaseSucceededEvent("bundle011");
		// No Own call was made, so these owned flags come only from the two succeeded events.
		Assert.Equal(new[] { 5, 7, 8, 9, 10 }, Enumerable.Range(0, 12).Where(i => PlayerPrefs.GetInt(Conf.Pref_Own + i, 0) == 1));
	}

	[Fact]
	public void No_to_rating_stops_asking_for_this_run_only()
	{
		Own(0);
		Start();
		TakeTest();
		Answer(0);
		Click("Complete");
		Click("NO");
		TakeTest();
		Answer(0);
		Click("Complete");
		// After the earlier NO, the second completion shows no prompt.
		Assert.DoesNotContain("Enjoy this app?", Screen);
		Start();
		Assert.False(RateApp.rated);
	}
}
