/*
 * One row of a scroll credits block: its container and its left and right labels.
 */
using UnityEngine;

namespace AlvaLor {
public class ScrollDownItem : MonoBehaviour
{
	public GameObject container;

	public UILabel leftText;

	public UILabel rightText;
}
}
