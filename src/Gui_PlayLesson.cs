/*
 * Runs one lesson screen through three modes that OnGUI picks each frame: study, test, then
 * summary. Study mode pages through the lesson's pictures, words and voice clips. Test mode speaks
 * a target word in shuffled order and shows a growing grid of picture choices. A correct answer
 * advances and a wrong one replays the word, each after a two-second freeze. After the last
 * correct answer the code scores accuracy, awards experience and levels, and saves progress to
 * PlayerPrefs. Rects are in a virtual Conf.X by Conf.Y space that OnGUI scales to the screen.
 */
using UnityEngine;
using System;
using System.Collections;
using Array = UnityScript.Lang.Array;

[Serializable]
public partial class Gui_PlayLesson : MonoBehaviour
{
    /// <summary>
    /// Lesson index to play; it is set outside this class before Start runs and picks the text,
    /// picture and sound folders.
    /// </summary>
    [NonSerialized]
    public static int cur_play_id;

    public AudioSource audio_source;
    public AudioClip[] sound_notify = new AudioClip[2];
    private int cur_num;
    private int i;
    private int j;
    private bool test_mode;
    public LessonText lessonText;
    public Texture2D[] picture;
    public AudioClip[] sound;
    public string[] soundDirs = new string[] {
        "Voice_Chn",
        "Voice_Eng",
        "Voice_Jap"
    };
    public GUISkin interface_skin;
    public Texture2D[] bg_pics;
    public Rect bgRect = new Rect(0f, 0f, Conf.X, Conf.Y);
    private Rect center_pic_rect = new Rect((Conf.X - 600) * 0.5f, 180f, 600f, 400f);
    private Rect mainWordRect = new Rect((Conf.X - 600) * 0.5f, 590f, 600f, 120f);
    private Rect ui_area_rect = new Rect(0f, 800f, Conf.X, 160f);
    private Rect left_btn_rect = new Rect(20f, 840f, 100f, 100f);
    private Rect right_btn_rect = new Rect(Conf.X - 20 - 100, 840f, 100f, 100f);
    private Rect exit_btn_rect = new Rect(160f, 810f, 120f, 60f);
    private Rect repeat_btn_rect = new Rect(350f, 810f, 120f, 60f);
    private Rect test_btn_rect = new Rect((Conf.X - 180) * 0.5f, 880f, 160f, 60f);
    /// <summary>
    /// Test order: a shuffled list of every word index; show_seq[cur_num] is the current target
    /// word.
    /// </summary>
    private Array show_seq;
    private Rect start_pos = new Rect(15f, 240f, 300f, 200f);
    private Rect word_pos = new Rect((Conf.X - 600) * 0.5f, 120f, 600f, 120f);
    private Rect ui_area_rect2 = new Rect(0f, 880f, Conf.X, 80f);
    private Rect exit_btn_rect2 = new Rect(160f, 890f, 120f, 60f);
    private Rect repeat_btn_rect2 = new Rect(350f, 890f, 120f, 60f);
    private float gap = 10;
    /// <summary>
    /// Number of correct answers needed for each extra choice picture; set in InitialTest.
    /// </summary>
    private int difficult_gap;
    private int num_show_pic = 2;
    /// <summary>
    /// Word indexes of the pictures shown as choices for the current target.
    /// </summary>
    private Array slide_seq;
    private bool freeze;
    /// <summary>
    /// Seconds left in the post-answer pause; Update keeps freeze true while it is above zero.
    /// </summary>
    private float freeze_count;
    private int choose;
    /// <summary>
    /// 0 for a correct answer and 1 for a wrong one; it indexes correct_pic for the feedback icon.
    /// </summary>
    private int correctness;
    public Texture2D[] correct_pic = new Texture2D[2];
    private bool summary_on;
    private Rect ui_area_rect3 = new Rect(50f, 200f, Conf.X - 100, 700f);
    private Rect complete_rect = new Rect((Conf.X - 140) * 0.5f, 800f, 140f, 60f);
    private Rect start_pos1 = new Rect(80f, 350f, 250f, 60f);
    private Rect start_pos2 = new Rect(300f, 350f, 300f, 60f);
    private float gap2 = 5;
    /// <summary>
    /// Label and value rows of the summary table, filled by CaculatePosition.
    /// </summary>
    private Rect[] line1 = new Rect[7];
    private Rect[] line2 = new Rect[7];
    private int score;
    private int exp_add;
    private int correct;
    private int wrong;
    private int accuracy_rate;
    private float used_time;
    private string used_time_show;
    private int required_exp;
    public Texture2D star_on;
    public Texture2D star_off;
    public Texture2D exp_border;
    public Texture2D exp_bar;

    public virtual void Start()
    {
        // Clips for words and notifications all play through the main camera's AudioSource, so any
        // new clip interrupts the current one.
        audio_source = GameObject.Find("Main Camera").audio;
        InitialAssets();
        PlaySound();
    }
    public virtual void InitialAssets()
    {
        lessonText = XmlParser.GetLessonText(cur_play_id.ToString(), Conf.Type);
        picture = new Texture2D[lessonText.engWord.Length];
        sound = new AudioClip[lessonText.engWord.Length];
        for (i = 0; i < lessonText.engWord.Length; i++)
        {
            // Asset files are numbered from 1, so word i loads file i + 1; the sound folder
            // depends on the language type.
            picture[i] = (Texture2D)Resources.Load("Picture/" + cur_play_id + "/" + (i + 1), typeof(Texture2D));
            sound[i] = (AudioClip)Resources.Load(soundDirs[Conf.Type] + "/" + cur_play_id + "/" + (i + 1), typeof(AudioClip));
        }
    }
    public virtual void OnGUI()
    {
        GUI.skin = interface_skin;
        // Scales the virtual Conf.X by Conf.Y layout to the real screen, so every Rect below is in
        // virtual units.
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1f * Screen.width / Conf.X, 1f * Screen.height / Conf.Y, 1f));
        // While a message dialog is open, every control underneath is disabled.
        GUI.enabled = !Messege.on;
        GUI.DrawTexture(bgRect, bg_pics[Conf.Type]);
        if (summary_on)
        {
            Summary();
        }
        else if (test_mode)
        {
            TestMode();
        }
        else
        {
            StudyMode();
        }
    }
    public virtual void StudyMode()
    {
        // A blank button is drawn first and the picture is drawn over it, so tapping the picture
        // replays the word.
        if (GUI.Button(center_pic_rect, string.Empty))
        {
            PlaySound();
        }
        GUI.DrawTexture(center_pic_rect, picture[cur_num]);
        GUI.color = new Color(1, 1, 1, 0.3f);
        GUI.Box(ui_area_rect, string.Empty);
        GUI.color = new Color(1, 1, 1, 1);
        // Paging is hidden while a clip plays, so the user cannot skip ahead of the audio.
        if (!audio_source.isPlaying)
        {
            if (cur_num != 0)
            {
                if (GUI.Button(left_btn_rect, string.Empty, "left_btn"))
                {
                    Turn_Page(-1);
                }
            }
            if (cur_num != lessonText.engWord.Length - 1)
            {
                if (GUI.Button(right_btn_rect, string.Empty, "right_btn"))
                {
                    Turn_Page(1);
                }
            }
            else if (GUI.Button(right_btn_rect, string.Empty, "right_btn"))
            {
                Messege.CreateMessege(2, "Do you want to take test of current lesson?");
            }
        }
        if (GUI.Button(exit_btn_rect, "Exit", "btn_blue"))
        {
            Messege.CreateMessege(1, "Are you sure you want to exit to main menu?");
        }
        if (GUI.Button(repeat_btn_rect, "Repeat", "btn_red"))
        {
            PlaySound();
        }
        if (GUI.Button(test_btn_rect, "Take Test", "btn_green"))
        {
            Messege.CreateMessege(2, "Do you want to take test of current lesson?");
        }
        ShowStudyText();
    }
    public virtual void ShowStudyText()
    {
        if (Conf.Type == 0)
        {
            GUI.Label(mainWordRect, lessonText.chnWord[cur_num], "chinese_word");
            GUI.Label(mainWordRect, "[" + lessonText.chnSpell[cur_num] + "]", "chinese_spell");
            GUI.Label(mainWordRect, lessonText.engWord[cur_num], "english_word");
        }
        else if (Conf.Type == 1)
        {
            GUI.Label(mainWordRect, lessonText.engWord[cur_num]);
        }
        else if (Conf.Type == 2)
        {
            GUI.Label(mainWordRect, lessonText.jpnWord[cur_num], "chinese_word");
            GUI.Label(mainWordRect, "[" + lessonText.jpnSpell[cur_num] + "]", "japanese_spell");
            GUI.Label(mainWordRect, lessonText.engWord[cur_num], "english_word");
        }
    }
    public virtual void Turn_Page(int _num)
    {
        SoundControl.PlayClick();
        // No bounds check is needed because the arrows are hidden on the first and last page.
        cur_num += _num;
        PlaySound();
    }
    public virtual void Update()
    {
        if (freeze_count > 0)
        {
            freeze = true;
            freeze_count -= Time.deltaTime;
        }
        else
        {
            freeze = false;
        }
        if (!summary_on)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                Messege.CreateMessege(1, "Are you sure you want to exit to main menu?");
            }
            // Time counts through study and test and stops once the summary is shown.
            used_time += Time.deltaTime;
        }
    }
    public virtual void InitialTest()
    {
        cur_num = 0;
        test_mode = true;
        // One extra choice for each fifth of the lesson: 12 words give a gap of 2. Max keeps it at
        // least 1 so the division in CorrectAnswer never divides by zero.
        difficult_gap = Math.Max(1, lessonText.engWord.Length / 5);
        show_seq = new Array[lessonText.engWord.Length];
        for (i = 0; i < show_seq.length; i++)
        {
            show_seq[i] = i;
        }
        show_seq.sort(new Array.Comparison(Com_Func.randomSort));
        RandomShow();
        PlaySound();
    }
    public virtual void RandomShow()
    {
        Array random_v = new Array[lessonText.engWord.Length];
        // Never offer more choices than the lesson has words.
        num_show_pic = Math.Min(num_show_pic, random_v.length);
        for (i = 0; i < random_v.length; i++)
        {
            random_v[i] = i;
        }
        random_v.sort(new Array.Comparison(Com_Func.randomSort));
        slide_seq = new Array[num_show_pic];
        for (i = 0; i < slide_seq.length; i++)
        {
            slide_seq[i] = random_v[i];
        }
        // If the target is not among the random picks, one random slot is overwritten with it.
        // Because the target was absent, this creates no duplicate. Example: picks [4,1] with
        // target 7 become [7,1] or [4,7].
        for (i = 0; i < slide_seq.length; i++)
        {
            if (object.Equals(slide_seq[i], show_seq[cur_num]))
            {
                return;
            }
            if (i == slide_seq.length - 1)
            {
                slide_seq[UnityEngine.Random.Range(0, slide_seq.length)] = show_seq[cur_num];
            }
        }
    }
    public virtual void TestMode()
    {
        Rect temp = start_pos;
        ShowTestText();
        for (i = 0; i < num_show_pic; i++)
        {
            // Lays the choices out two per row: choice 3 lands in column 1, row 1, at x 325 and y
            // 450.
            temp.x = start_pos.x + (start_pos.width + gap) * (i % 2);
            temp.y = start_pos.y + (start_pos.height + gap) * (i / 2);
            // During the freeze no buttons are drawn, so a second answer cannot start another
            // coroutine.
            if (!freeze)
            {
                if (GUI.Button(temp, string.Empty))
                {
                    CheckAnswer(i);
                }
            }
            GUI.DrawTexture(temp, picture[(int)slide_seq[i]]);
            if (freeze)
            {
                if (choose == i)
                {
                    // Centers the 120-unit feedback icon on the 300 by 200 picture, then restores
                    // the size for the next cell.
                    temp.x += 90;
                    temp.y += 40;
                    temp.width = temp.height = 120;
                    GUI.DrawTexture(temp, correct_pic[correctness]);
                    temp.width = start_pos.width;
                    temp.height = start_pos.height;
                }
            }
        }
        GUI.color = new Color(1, 1, 1, 0.3f);
        GUI.Box(ui_area_rect2, string.Empty);
        GUI.color = new Color(1, 1, 1, 1);
        if (GUI.Button(exit_btn_rect2, "Exit", "btn_blue"))
        {
            Messege.CreateMessege(1, "Are you sure you want to exit to main menu?");
        }
        if (GUI.Button(repeat_btn_rect2, "Repeat", "btn_red"))
        {
            PlaySound();
        }
    }
    public virtual void ShowTestText()
    {
        if (Conf.Type == 0)
        {
            GUI.Label(word_pos, lessonText.chnWord[(int)show_seq[cur_num]], "chinese_word");
        }
        else if (Conf.Type == 1)
        {
            GUI.Label(word_pos, lessonText.engWord[(int)show_seq[cur_num]]);
        }
        if (Conf.Type == 2)
        {
            GUI.Label(word_pos, lessonText.jpnWord[(int)show_seq[cur_num]], "chinese_word");
        }
    }
    public virtual void CheckAnswer(int _ans)
    {
        this.choose = _ans;
        // Compares the chosen picture's word index with the current target.
        if (object.Equals(slide_seq[_ans], show_seq[cur_num]))
        {
            StartCoroutine_Auto(CorrectAnswer());
        }
        else
        {
            StartCoroutine_Auto(WrongAnswer());
        }
    }
    public virtual IEnumerator CorrectAnswer()
    {
        correctness = 0;
        correct += 1;
        PlayNotify(0);
        // The freeze and the wait both last two seconds, so input returns just as the next word
        // plays.
        freeze_count += 2;
        yield return new WaitForSeconds(2);
        if (cur_num == lessonText.engWord.Length - 1)
        {
            summary_on = true;
            CaculateSummary();
            CaculatePosition();
        }
        else
        {
            cur_num += 1;
            // Choices grow from 2 by one per difficult_gap words, capped at 6. With a gap of 2,
            // word 5 shows 4 pictures and word 8 or later shows 6.
            if ((cur_num / difficult_gap) >= 4)
            {
                num_show_pic = 6;
            }
            else
            {
                num_show_pic = 2 + (cur_num / difficult_gap);
            }
            RandomShow();
            PlaySound();
        }
    }
    public virtual IEnumerator WrongAnswer()
    {
        correctness = 1;
        wrong += 1;
        PlayNotify(1);
        freeze_count += 2;
        // A wrong answer keeps the same target and choices and only replays its clip.
        yield return new WaitForSeconds(2);
        PlaySound();
    }
    public virtual void Summary()
    {
        GUI.color = new Color(1, 1, 1, 0.8f);
        GUI.Box(ui_area_rect3, string.Empty);
        GUI.color = new Color(1, 1, 1, 1);
        GUI.Label(new Rect((Conf.X - 300) * 0.5f, 230f, 300f, 50f), "Summary of Lesson " + (cur_play_id + 1), "summary_title");
        GUI.Label(new Rect((Conf.X - 300) * 0.5f, 290f, 300f, 50f), " Exp + " + exp_add + "!", "exp_add");
        GUI.Label(line1[0], "Score", "summary_name");
        // Draws five stars, lighting the first score of them.
        for (j = 0; j < 5; j++)
        {
            if (score > j)
            {
                GUI.DrawTexture(new Rect(line2[0].x + j * 40, line2[0].y, 40, 40), star_on);
            }
            else
            {
                GUI.DrawTexture(new Rect(line2[0].x + j * 40, line2[0].y, 40, 40), star_off);
            }
        }
        GUI.Label(line1[1], "Level", "summary_name");
        GUI.Label(line2[1], (Data.cur_level + 1) + string.Empty, "summary_text");
        GUI.Label(line1[2], "Experience", "summary_name");
        GUI.Label(line2[2], exp_border);
        // The group clips the full bar to the share of experience earned. With 30 of 120 and a
        // width of 250, 62.5 units show.
        GUI.BeginGroup(new Rect(line2[2].x, line2[2].y, Data.cur_exp * line2[2].width / required_exp, line2[2].height));
        GUI.Label(new Rect(0, 0, line2[2].width, line2[2].height), exp_bar);
        GUI.EndGroup();
        GUI.Label(line1[3], "Correct", "summary_name");
        GUI.Label(line2[3], correct + string.Empty, "summary_text");
        GUI.Label(line1[4], "Wrong", "summary_name");
        GUI.Label(line2[4], wrong + string.Empty, "summary_text");
        GUI.Label(line1[5], "Accuracy", "summary_name");
        GUI.Label(line2[5], accuracy_rate + "%", "summary_text");
        GUI.Label(line1[6], "Time Used", "summary_name");
        GUI.Label(line2[6], used_time_show, "summary_text");
        if (GUI.Button(complete_rect, "Complete", "btn_green"))
        {
            SoundControl.PlayClick();
            // The first completion without a rating goes through CheckRate, which shows the prompt
            // and then ends the lesson.
            if (!RateApp.rated)
            {
                CheckRate();
            }
            else
            {
                EndLesson();
            }
        }
    }
    public virtual void EndLesson()
    {
        // Removes this screen and re-enables the main and lesson menus on the Interface object.
        Destroy(gameObject);
        GameObject.Find("Interface").GetComponent<Gui_Main>().enabled = true;
        GameObject.Find("Interface").GetComponent<Gui_Lessons>().enabled = true;
    }
    public virtual void CheckRate()
    {
        if (!RateApp.rated)
        {
            Messege.CreateMessege(3, "Enjoy this app? \nIf so, please support us by rating this update on Apple Store so we can keep on bringing more free lessons.");
            EndLesson();
        }
    }
    public virtual void CaculateSummary()
    {
        // Reached only after a correct answer, so the divisor is at least 1. Integer math rounds
        // down: 10 right and 2 wrong give 83.
        accuracy_rate = correct * 100 / (correct + wrong);
        // Score counts the leading thresholds that accuracy strictly exceeds, stopping at the
        // first one it does not.
        for (i = 0; i < Conf.stars_level.Length; i++)
        {
            if (accuracy_rate > Conf.stars_level[i])
            {
                score = i + 1;
            }
            else
            {
                break;
            }
        }
        CheckScore();
        used_time_show = Com_Func.SecsToTime(used_time);
        Gui_Profile.total_time += used_time;
        PlayerPrefs.SetFloat(Conf.Pref_Time, Gui_Profile.total_time);
    }
    public virtual void CheckScore()
    {
        // A new best awards full experience for each star gained and saves it. Matching the best
        // awards half, and a lower score awards a quarter. Both partial rewards are cut down to an
        // integer.
        int _best = Data.local_lessons[cur_play_id].best;
        if (score > _best)
        {
            exp_add = (score - _best) * Conf.Star_To_Exp;
            Data.local_lessons[cur_play_id].best = score;
            PlayerPrefs.SetInt(Conf.Pref_Best + cur_play_id, score);
        }
        else if (score == _best)
        {
            exp_add = (int)(Conf.Star_To_Exp * 0.5f);
        }
        else
        {
            exp_add = (int)(Conf.Star_To_Exp * 0.25f);
        }
        AddExp(exp_add);
    }
    public virtual void AddExp(int _exp)
    {
        Data.cur_exp += _exp;
        // The loop carries extra experience across several levels. Example with a base of 100 and
        // a step of 20: at level 0, 90 plus 50 gives 140, which becomes level 1 with 40 left over,
        // below the next threshold of 120.
        while ((Data.cur_exp >= Conf.exp_initial + Conf.exp_incre * Data.cur_level))
        {
            Data.cur_exp -= Conf.exp_initial + Conf.exp_incre * Data.cur_level;
            Data.cur_level++;
        }
        // Kept for the experience bar in Summary.
        required_exp = Conf.exp_initial + Conf.exp_incre * Data.cur_level;
        PlayerPrefs.SetInt(Conf.Pref_Level, Data.cur_level);
        PlayerPrefs.SetInt(Conf.Pref_Exp, Data.cur_exp);
        GameCenterControl.ReportScore(Data.cur_exp, Conf.leaderboardId[Conf.Type]);
    }
    public virtual void CaculatePosition()
    {
        Rect temp = start_pos1;
        // Starts one step above start_pos so the first loop step lands on it; rows then fall at y
        // 350, 415, 480 and so on.
        temp.y -= (start_pos1.height + gap2);
        for (i = 0; i < line1.Length; i++)
        {
            temp.y += (temp.height + gap2);
            line1[i] = temp;
        }
        temp = start_pos2;
        temp.y -= (start_pos2.height + gap2);
        for (i = 0; i < line2.Length; i++)
        {
            temp.y += (temp.height + gap2);
            line2[i] = temp;
        }
        // The experience row is resized to fit the bar texture.
        line2[2].width = 250;
        line2[2].height = 40;
    }
    public virtual void PlaySound()
    {
        if (test_mode)
        {
            // In test mode the clip is the shuffled target, not the page index.
            audio_source.clip = sound[(int)show_seq[cur_num]];
        }
        else
        {
            audio_source.clip = sound[cur_num];
        }
        audio_source.Play();
    }
    public virtual void PlayNotify(int _i)
    {
        audio_source.clip = sound_notify[_i];
        audio_source.Play();
    }
}
