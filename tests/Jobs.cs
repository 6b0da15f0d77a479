/*
 * Drives the whole program through the scene that Scene.Build makes, one test a job, by way of the
 * Play base. Prefs written before Start are read by the game as saved progress. Clicks go by a
 * button's text on the printed screen. Results are checked on that text, on Data and other static
 * fields, and on Engine.log, where sounds, opened links and plug-in messages land. A second Start
 * within a test stands for a restart, so what survives it has come through PlayerPrefs.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// One test a job of the program, through the scene that the start builds.
public class Jobs : Play
{
	[Fact]
	public void Start_loads_the_progress_and_opens_the_lessons_tab()
	{
		// Saved progress before the first Start: stored level 2, 30 exp, 100 seconds played, and a
		// best of 4 for the fourth lesson, which the lessons tab shows as four lit stars.
		PlayerPrefs.SetInt(Conf.Pref_Level, 2);
		PlayerPrefs.SetInt(Conf.Pref_Exp, 30);
		PlayerPrefs.SetFloat(Conf.Pref_Time, 100);
		PlayerPrefs.SetInt(Conf.Pref_Best + 3, 4);
		Own(3);
		Start();
		Assert.Equal((2, 30, 100f), (Data.cur_level, Data.cur_exp, Gui_Profile.total_time));
		Assert.Contains("[4] lesson_rect  Picture/3/1  Lesson 4  Transports", Screen);
		Assert.Equal(4, Regex.Matches(Screen, "star_on").Count);
		Assert.DoesNotContain("Free", Screen);
		// Billing is started on an Android start, and the billing stub answers that it is
		// supported.
		Assert.Contains("billingSupportedEvent: True", Engine.log);
	}

	[Fact]
	public void Each_tab_shows_its_screen_alone_with_the_tab_sound()
	{
		Start();
		Click("New");
		Assert.Equal("♪ tab", Engine.log.Last());
		Assert.Contains("Lesson 1  Animals", Screen);
		Click("Profile");
		Assert.Contains("profileBg", Screen);
		Assert.DoesNotContain("Lesson 1", Screen);
		Click("Lessons");
		Assert.DoesNotContain("profileBg", Screen);
		Assert.Contains("1/1", Screen);
	}

	[Fact]
	public void A_free_lesson_is_added_and_still_owned_after_a_restart()
	{
		Start();
		Click("New");
		Assert.Contains("1/3", Screen);
		Click("Lesson 3");
		Assert.Contains("Do you want to add Lesson 3 for Free?", Screen);
		Click("YES");
		Assert.DoesNotContain("Lesson 3", Screen);
		// The second Start rereads the prefs, so the added lesson shows as owned; once all twelve
		// are owned, the New tab has nothing left and shows the noLessons picture.
		Start();
		Assert.Contains("Lesson 3  Fruits", Screen);
		Own(0, 1, 3, 4, 5, 6, 7, 8, 9, 10, 11);
		Start();
		Click("New");
		Assert.Contains("noLessons", Screen);
	}

	[Fact]
	public void My_lessons_are_paged_with_their_stars_and_a_click_starts_one()
	{
		Own(0, 1, 2, 3, 4, 5, 6);
		PlayerPrefs.SetInt(Conf.Pref_Best + 6, 2);
		Start();
		// Seven owned lessons take two pages.
		Assert.Contains("1/2", Screen);
		Click("right_btn");
		Assert.Contains("2/2", Screen);
		Assert.Contains("Lesson 7  Body - Face, Eye, Nose, Mouth, Teeth...  star_on  star_on  star_off", Screen);
		Click("Lesson 7");
		Assert.Contains("Picture/6/1\nFace\n", Screen);
	}

	[Fact]
	public void Study_shows_each_word_with_its_picture_and_sound_then_exits()
	{
		Own(0);
		Start();
		Click("Lesson 1");
		Assert.Contains("[1] button  Picture/0/1\nDog\n", Screen);
		Assert.DoesNotContain("Profile", Screen);
		Assert.Equal("♪ Voice_Eng/0/1", Engine.log.Last());
		Click("right_btn");
		Assert.Contains("Picture/0/2\nCat\n", Screen);
		Assert.Equal("♪ Voice_Eng/0/2", Engine.log.Last());
		Click("left_btn");
		Click("Picture/0/1");
		Assert.Equal(new[] { "♪ Voice_Eng/0/1", "♪ Voice_Eng/0/1" }, Engine.log.TakeLast(2));
		// Five more steps from the first word reach the sixth and last, Duck; one step past it
		// asks for the test.
		for (int i = 0; i < 5; i++)
			Click("right_btn");
		Assert.Contains("Picture/0/6\nDuck\n", Screen);
		Click("right_btn");
		Assert.Contains("Do you want to take test of current lesson?", Screen);
		Click("NO");
		Engine.Press(KeyCode.Escape);
		Engine.Frame(0.1f);
		Assert.Contains("Are you sure you want to exit to main menu?", Screen);
		Click("YES");
		Assert.Null(GameObject.Find("PlayLesson(Clone)"));
		Assert.Contains("[1] Lessons  [2] New  [3] Profile\n[4] lesson_rect  Picture/0/1", Screen);
	}

	[Fact]
	public void The_test_asks_every_word_once_among_two_to_six_pictures()
	{
		Own(0);
		Start();
		TakeTest();
		var asked = Answer(1);
		Assert.Equal(words.OrderBy(w => w), asked.Select(a => a.Item1).OrderBy(w => w));
		// Six words give 2, 3, 4, 5, 6, 6 pictures: one more each question, up to six; with four
		// words the top is four.
		Assert.Equal(new[] { 2, 3, 4, 5, 6, 6 }, asked.Select(a => a.Item2));
		// A lesson of fewer than five words shows at most all of them.
		Complete();
		Click("Lesson 1");
		LessonText text = GameObject.Find("PlayLesson(Clone)").GetComponent<Gui_PlayLesson>().lessonText;
		// Trimming the loaded words before the test starts makes the lesson four words long.
		text.engWord = text.engWord.Take(4).ToArray();
		Click("Take Test");
		Click("YES");
		Assert.Equal(new[] { 2, 3, 4, 4 }, Answer(0).Select(a => a.Item2));
	}

	[Fact]
	public void The_summary_shows_and_saves_the_result_and_reports_the_exp()
	{
		Own(0);
		Start();
		TakeTest();
		Answer(0);
		// From a new start, 6 of 6 correct gives 100 exp and five stars; the screen shows level 2
		// with the bar at half, and 40, the exp over the level, goes to the leaderboard.
		Assert.Contains("Exp + 100!", Screen);
		Assert.Contains("Score  star_on  star_on  star_on  star_on  star_on\nLevel  2\nExperience  exp_border  exp_bar 50%\n", Screen);
		Assert.Contains("Correct  6\nWrong  0\nAccuracy  100%\nTime Used  00 m:1", Screen);
		Assert.Equal(new[] { "Reporting score 40 on leaderboard " + Conf.leaderboardId[Conf.Type], "Reported score successfully" }, Engine.log.TakeLast(2));
		Click("Complete");
		// After Complete the rating box is open, so the tabs are drawn as [-].
		Assert.Contains("[-] Lessons", Screen);
		Start();
		// The stored level is 1, one less than the level shown, with 40 exp and a best of 5.
		Assert.Equal((1, 40, 5), (Data.cur_level, Data.cur_exp, Data.local_lessons[0].best));
		Assert.True(Gui_Profile.total_time > 12);
	}

	[Fact]
	public void Rating_opens_the_store_link_and_is_not_asked_after_a_restart()
	{
		Own(0);
		Start();
		TakeTest();
		Answer(0);
		Click("Complete");
		Assert.Contains("Enjoy this app?", Screen);
		Click("YES");
		Assert.Equal("open " + Conf.androidLink[Conf.Type], Engine.log.Last());
		Start();
		TakeTest();
		Answer(0);
		Click("Complete");
		// The rating, once answered, isn't asked again, so the second round ends with no window.
		Assert.DoesNotContain("=====", Screen);
	}

	[Fact]
	public void Profile_shows_the_progress_and_links_to_the_store()
	{
		PlayerPrefs.SetInt(Conf.Pref_Level, 1);
		PlayerPrefs.SetInt(Conf.Pref_Exp, 40);
		PlayerPrefs.SetInt(Conf.Pref_Best + 0, 5);
		PlayerPrefs.SetInt(Conf.Pref_Best + 1, 3);
		PlayerPrefs.SetFloat(Conf.Pref_Time, 3725);
		Own(0, 1);
		Start();
		Click("Profile");
		// Level 1 shows as 2; bests of 5 and 3 average to four lit stars; 3725 s is 1 h, 2 m and 5
		// s; two of twelve lessons are owned.
		Assert.Contains("profileBg\n2\nexp_border  exp_bar 50%\nstar_on  star_on  star_on  star_on  star_off\n2/12\n01 h:02 m:05 s\n", Screen);
		Click("btnMore");
		Assert.StartsWith("open market://search?q=", Engine.log.Last());
		Click("btnRate");
		Assert.Equal("open " + Conf.androidLink[Conf.Type], Engine.log.Last());
	}

	[Fact]
	public void The_message_box_alone_takes_clicks_and_no_changes_nothing()
	{
		Start();
		Click("New");
		Click("Lesson 2");
		// While the box is open every tab and lesson is drawn disabled, and the box's own buttons
		// are numbered from 1.
		Assert.Contains("[-] Lessons  [-] New  [-] Profile\n[-] lesson_rect", Screen);
		Assert.EndsWith("=====\nDo you want to add Lesson 2 for Free?\n[1] YES  [2] NO\n=====\n", Screen);
		Click("NO");
		Assert.Contains("[1] Lessons", Screen);
		Assert.Contains("Lesson 2  Numbers", Screen);
		Assert.False(Data.local_lessons[1].owned);
	}

	[Fact]
	public void A_purchase_goes_to_billing_which_answers_unpaid()
	{
		Start();
		// Index 5 is bundle06; the billing stub fails every purchase, so the lesson stays unowned
		// after OK.
		Gui_New.PurchasePremiumLesson(5);
		Engine.Frame(0.1f);
		Assert.Contains("IABAndroid: purchase bundle06 not paid", Engine.log);
		Assert.Contains("Transaction failed. Please connect to Internect and try again.\n[1] OK\n", Screen);
		Click("OK");
		Assert.DoesNotContain("=====", Screen);
		Assert.False(Data.local_lessons[5].owned);
	}

	[Fact]
	public void On_iPhone_the_user_signs_in_to_Game_Center()
	{
		Start(RuntimePlatform.IPhonePlayer);
		Assert.True(Social.localUser.authenticated);
		Assert.Contains("Authentication successful", Engine.log);
	}

	[Fact]
	public void The_ad_object_of_the_platform_is_placed()
	{
		Start();
		Assert.NotNull(GameObject.Find("android_admob(Clone)"));
		Assert.Null(GameObject.Find("ios_admob(Clone)"));
		// Starting again as an iPhone places the iOS ad object and starts AdMob with that
		// platform's id.
		Start(RuntimePlatform.IPhonePlayer);
		Assert.NotNull(GameObject.Find("ios_admob(Clone)"));
		Assert.Contains("AdMob: init " + Conf.iPhoneAd[Conf.Type], Engine.log);
	}

	[Fact]
	public void Clicks_and_tabs_sound_through_the_scene_audio_source()
	{
		Start();
		Click("New");
		Click("right_btn");
		Assert.Equal(new[] { "♪ tab", "♪ click" }, Engine.log.Where(l => l.StartsWith("♪")));
		// Both sounds came from the Main Camera's source that Build hands to SoundControl.
		Assert.Same(GameObject.Find("Main Camera").audio, SoundControl.audio_effect);
	}
}
