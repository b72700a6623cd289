// Stand-in for NGUI's UISpriteData (Tasharen NGUI): one sprite of an atlas, its name and size.
using System;

[Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int width;
	public int height;
}
