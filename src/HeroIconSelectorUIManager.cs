/*
 * Keeps one icon selector per champion instance in a row under a container. Each new icon sits at
 * the container origin and every older one is pushed 107 units left. The select-all button is kept
 * one slot past the leftmost icon. Selection is shown by tweening scale, and the dictionary keyed
 * by champion instance is the state every method shares.
 */
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;
using BridaFen.Common;

public class HeroIconSelectorUIManager : MonoBehaviour
{
    const float animationDuration = .13f;
    const float animationScaleFactor = .1f;
    public GameObject heroIconSelectorPrefab;
    public Transform heroIconContainer;
    public Dictionary<ChampionInstance, HeroIconSelector> heroIconSelectorDictionary = new Dictionary<ChampionInstance, HeroIconSelector>();

    HeroIconSelector CreateHeroIconSelector()
    {
        // Parent is set first and local position and scale are reset afterwards, so the new icon
        // sits at the container origin at unit scale whatever the prefab's own transform holds.
        var go = Instantiate(heroIconSelectorPrefab) as GameObject;
        go.transform.parent = heroIconContainer;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go.GetComponent<HeroIconSelector>();
    }

    public void AddHeroIconSelector(HeroEntity hero)
    {
        // A champion that already has an icon keeps it and its position; only the hero entity the
        // icon points at is replaced.
        if (heroIconSelectorDictionary.ContainsKey(hero.championInstance))
        {
            heroIconSelectorDictionary[hero.championInstance].heroEntity = hero;
            return;
        }

        foreach (var heroIconSelector in heroIconSelectorDictionary.Values)
        {
            heroIconSelector.transform.localPosition += Vector3.left * 107;
        }

        var newIconSelector = CreateHeroIconSelector();
        newIconSelector.heroEntity = hero;
        heroIconSelectorDictionary.Add(hero.championInstance, newIconSelector);
        newIconSelector.gameObject.SetForceSide(hero.championDM.forceSide);

        // Count is read after the add, so it equals the number of icons: with icons at 0, -107 and
        // -214 the button goes to -321.
        var heroIconSelectorIndex = heroIconSelectorDictionary.Count ;

        UIManager.instance.selectAllHeroesButton.SetPosition(heroIconSelectorDictionary[hero.championInstance].transform.localPosition + Vector3.left * 107 * heroIconSelectorIndex);
    }

    public void SelectHeroIconSelector(HeroEntity hero, bool unselectedOthers = true)
    {
        foreach (var heroIconSelectorPair in heroIconSelectorDictionary)
        {
            // The hero's icon grows to 1.1 and the others shrink to 0.9; with unselectedOthers
            // false every icon grows to 1.1.
            ResizeHeroIconSelector(heroIconSelectorPair.Key, unselectedOthers && heroIconSelectorPair.Key != hero.championInstance ? .9f : 1.1f);
        }
    }

    public void UnselectAllHeroIconSelectors()
    {
        foreach (var heroIconSelectorPair in heroIconSelectorDictionary)
        {
            ResizeHeroIconSelector(heroIconSelectorPair.Key, 1);
        }
    }

    private void ResizeHeroIconSelector(ChampionInstance championInstance, float factor = 1)
    {
        HOTween.To(heroIconSelectorDictionary[championInstance].transform, animationDuration, new TweenParms().Prop("localScale", Vector3.one * factor).Ease(EaseType.EaseInCubic));
    }
}
