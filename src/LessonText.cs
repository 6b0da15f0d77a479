using System;

// The words of one lesson, one entry a word, as XmlParser reads them.
[Serializable]
public class LessonText
{
	public string[] engWord;
	public string[] chnWord;
	public string[] chnSpell;
	public string[] jpnWord;
	public string[] jpnSpell;
}
