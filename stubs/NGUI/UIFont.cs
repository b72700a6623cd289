// Stand-in for NGUI's UIFont (Tasharen NGUI): a bitmap font that labels use; glyphs are not kept, labels measure text by their font size.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
