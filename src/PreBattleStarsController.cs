/*
 * Shows a rating of s by activating the first s "on" sprites and the "off" sprites from index s
 * onward; with five of each and s = 2, on-sprites 0–1 and off-sprites 2–4 are shown.
 */
using UnityEngine;

public class PreBattleStarsController : MonoBehaviour
{
    public GameObject[] onSprites;
    public GameObject[] offSprites;

    public void ShowStars(int s)
    {
        for (var i = 0; i < onSprites.Length; i++)
        {
            onSprites[i].SetActive(i < s);
        }

        for (var j = 0; j < offSprites.Length; j++)
        {
            offSprites[j].SetActive(j >= s);
        }
    }
}
