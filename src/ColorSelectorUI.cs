/*
 * Component exposing an editable list of colors, with no behaviour.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColorSelectorUI : MonoBehaviour
{
	public List<Color> colorList;
}
