using UnityEngine;
using System.Xml;

public class XmlParser
{
	// Reads lesson _id from the Lessons resource: English always, and the words of the language
	// of _type (0 Chinese, 2 Japanese) with their spelling.
	public static LessonText GetLessonText(string _id, int _type)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(((TextAsset)Resources.Load("Lessons", typeof(TextAsset))).text);
		LessonText lessonText = new LessonText();
		foreach (XmlElement lesson in doc.GetElementsByTagName("lesson"))
		{
			if (lesson.GetAttribute("id") != _id)
				continue;
			XmlNodeList words = lesson.GetElementsByTagName("word");
			lessonText.engWord = Read(words, "eng");
			if (_type == 0)
			{
				lessonText.chnWord = Read(words, "chn");
				lessonText.chnSpell = Read(words, "chnSpell");
			}
			else if (_type == 2)
			{
				lessonText.jpnWord = Read(words, "jpn");
				lessonText.jpnSpell = Read(words, "jpnSpell");
			}
		}
		return lessonText;
	}
	
	static string[] Read(XmlNodeList _words, string _attribute)
	{
		string[] text = new string[_words.Count];
		for (int i = 0; i < _words.Count; i++)
			text[i] = ((XmlElement)_words[i]).GetAttribute(_attribute);
		return text;
	}
}
