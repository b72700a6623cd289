/*
 * Fills one achievement row with the achievement's name, its description and the medal sprite for
 * its trophy type, looked up by id in the client data model.
 */
using UnityEngine;

public class HowToGetItemPopupAchievementController : MonoBehaviour {

    public UILabel nameLabel;
    public UILabel descriptionLabel;
    public UISprite medalSprite;

    public void Configure(string achievementId) {
        AchievementDM dm = ClientDataModel.current.achievementsDM.TryGetValue(achievementId);
        // An unknown id is logged, and the labels keep whatever they showed before.
        if(dm == null) {
            Log.Warning("Couldn't find achievement with id {0}", achievementId);
            return;
        }

        nameLabel.text = dm.name;
        descriptionLabel.text = dm.description;
        medalSprite.spriteName = AchievementUtils.GetMedalSpriteName(dm.trophyType);
    }
}
