// Stand-in for NGUI's UISpriteData (Tasharen NGUI): one sprite of an atlas, its name and place in the atlas texture.
using System;

[Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int x;
	public int y;
	public int width;
	public int height;
}
