/*
 * Backs the lose popup's navigation buttons. Configure stores the popup controller and the last
 * world and shows a random localized tip. Each button dismisses the popup first, then pushes the
 * store or pops back to the champions, towers or stage selection scene, the last built for the
 * stored world.
 */
using UnityEngine;
using BridaFen.Common.Singleton;

public class YouLoseController : MonoBehaviour 
{
    public AnimatedSlideWithOffset modal;
    public UILabel tipLabel;

    MiniGameEndingPopUpController popUpController;
    WorldDM lastWorld;

    public void Configure(MiniGameEndingPopUpController currentPopUpController, WorldDM lastWorld)
    {
        this.popUpController = currentPopUpController;
        this.lastWorld = lastWorld;
        // When no tip element is returned, the label is cleared.
        LocalizationDM tip = ClientDataModel.current.tipLocalizationsDM.GetRandomElement();
        if(tip != null)
        {
            this.tipLabel.SetLocalizationParameters(Singleton<AppLocalization>.instance.Get(tip.key));
        } else {
            this.tipLabel.text = string.Empty;
        }
    }

    public void GoToStoreScene()
    {
        this.popUpController.OnDismissButton();
        // The store opens on the hero offer category.
        SceneTransitionManager.PushToScene(SceneRegistry.StoreScene, new StoreController.Model() 
            { category = OfferCategory.HERO }, false);
    }

    public void GoToChampionsCollectionScene()
    {
         this.popUpController.OnDismissButton();
         SceneTransitionManager.PopToScene(SceneRegistry.ChampionCollectionScene);
    }

    public void GoToMissionSelect()
    {
        this.popUpController.OnDismissButton();
        StageSelectionController.Model model = new StageSelectionController.Model() { worldDM = this.lastWorld };
        SceneTransitionManager.PopToScene(SceneRegistry.StageSelectionScene, model);
    }

    public void GoToTowersScene()
    {
         this.popUpController.OnDismissButton();
         SceneTransitionManager.PopToScene(SceneRegistry.TowersScene);
    }
}
