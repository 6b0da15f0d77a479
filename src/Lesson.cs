/*
 * Holds one lesson's display and store data; the constructor sets only title, picture and sell,
 * leaving the rest at default values.
 */
using UnityEngine;
using System;

[Serializable]
public class Lesson
{
    public string title;
    public Texture2D picture;
    public bool sell;
    public int best;
    public bool owned;
    public float price;
    public string bundleID;
    public string bundleTitle;
    public int[] bundleContent;

    public Lesson(string _title, Texture2D _picture, bool _sell)
    {
        title = _title;
        picture = _picture;
        sell = _sell;
    }
}
