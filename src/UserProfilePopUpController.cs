/*
 * Profile popup for a user. Once the game is online it builds the view from the passed model or,
 * with no model, from the current user's profile. It shows the name up to any '#', the given
 * picture or a downloaded avatar, and the rank bar; for the current user it also lists the next
 * rank's unlocks. While the tutorial is unfinished closing is blocked, except the left button at
 * MigrationPlayerRank_Close, which advances the tutorial and then closes.
 */
using UnityEngine;
using BridaFen.Common.Singleton;

public class UserProfilePopUpController : PopupController
{
    public class Model : PopupDataModel
    {
        public string userId;
        public User user;
        public Texture picture;
    }

    public PlayerRankBarController playerRankBar;

    public UILabel userNameLabel;
    public UILabel playerRankUnlocksLabel;
    public UITexture userPicture;

    public GameObject bottomContainer;
    public GameObject newContentContainer;
    public GameObject noNewContentContainer;

    private UserProfilePopUpController.Model popupModel;

    protected override void Awake()
    {
        base.Awake();

        // All three containers stay hidden until Initialize decides which ones apply.
        bottomContainer.SetActive(false);
        newContentContainer.SetActive(false);
        noNewContentContainer.SetActive(false);
    }

    protected override void Start()
    {
		InitializationManager.instance.ExecuteOnState(InitializationManager.State.OnlineReady, Initialize);

		// In the editor with no model, going online is triggered after boot so that Initialize
		// still runs.
		if (model == null && Application.isEditor)
        {
			InitializationManager.instance.ExecuteOnState(InitializationManager.State.BootReady, InitializationManager.instance.GoOnline);
        }
    }

    void Initialize()
    {
        var userProfile = UserProfileManager.instance.userProfile;

        popupModel = model as UserProfilePopUpController.Model;
        if (popupModel == null)
        {
			// A picture is taken only for Facebook logins. Otherwise it stays null, and the avatar
			// download below is used.
			Texture picture = userProfile.IsLoggedWithFacebook ? userProfile.socialData.userPicture : null;
			User user = new User() {
					name = userProfile.basicUserData.name,
			};
            popupModel = new Model
            {
                userId = userProfile.basicUserData._id.ToString(),
				picture = picture,
                user = user
            };
        }

        if (popupModel.user == null || string.IsNullOrEmpty(popupModel.user.name))
        {
            userNameLabel.text = string.Empty;
        }
        else
        {
            // Keeps the text before the first '#', so "Name#123" shows "Name".
            var name = popupModel.user.name.Split('#');
            userNameLabel.text = name.Length > 0 ? name[0] : string.Empty;
        }

        if (popupModel.picture != null)
        {
            userPicture.mainTexture = popupModel.picture;
        }
        else if (popupModel.user != null)
        {
            StartCoroutine(SetAvatarPicture());
        }

        // The rank derived from the user's rank points also sets the unlock range below.
        int playerRank = UserProgressionUtils.PlayerXpToRank(popupModel.user.rankPoints);
        playerRankBar.SetNewLevel(popupModel.user.rankPoints, 0, false, 3);
		
		//Using compare strings instead of the Ids because of the fact that Guid stands for a hexadecimal value and these calls is very expensive
		bool isCurrentUserProfile = userProfile.basicUserData._id.ToString().Equals(popupModel.userId);
		if (isCurrentUserProfile)
        {
            bottomContainer.SetActive(true);
            // Asks for unlocks between the current rank and the next one. An empty result selects
            // the "no new content" container.
            playerRankUnlocksLabel.text = UserProgressionUtils.GetPlayerRankLevelUnlockString(playerRank, playerRank + 1);

            var hasRankUpRewards = !string.IsNullOrEmpty(playerRankUnlocksLabel.text);
            newContentContainer.SetActive(hasRankUpRewards);
            noNewContentContainer.SetActive(!hasRankUpRewards);
        }

        if (mainPopUpSlider != null)
        {
            // The show transition starts only after the content is filled.
            mainPopUpSlider.StartShowTransition(false, null);
        }
    }

    public void OnViewTrophies()
    {
        // The scene is pushed even when OnLeftButton returns early during the tutorial without
        // closing.
        OnLeftButton();
        SceneTransitionManager.PushToScene(SceneRegistry.TrophyScene);
    }

    public void OnViewEnemyCollection()
    {
        OnLeftButton();
        SceneTransitionManager.PushToScene(SceneRegistry.EnemyCollectionScene);
    }

    private System.Collections.IEnumerator SetAvatarPicture()
    {
        // Waits for the download to finish, then reads the picture by user id. If none is found,
        // the current texture is left as is.
        yield return StartCoroutine(LeaderBoards.UserAvatarsManager.DownloadUserAvatar(popupModel.userId, null, popupModel.user.photo));
        var picture = LeaderBoards.UserAvatarsManager.GetUserPicture(popupModel.userId, null);
        if (picture != null)
        {
            userPicture.mainTexture = picture;
        }
    }

	public override void OnLeftButton()
	{
        if (!TutorialState.IsDone)
		{
			// Only this tutorial step lets the popup close, and it advances the tutorial first.
			if (TutorialState.currentStep == TutorialState.Step.MigrationPlayerRank_Close)
			{
                TutorialState.Advance();
			}
			else
			{
				return;
			}
		}

		base.OnLeftButton();
	}

	public override void OnBackButton()
	{
        // The back button does nothing until the tutorial is done.
        if (!TutorialState.IsDone)
		{
			return;
		}

		base.OnBackButton();
	}
}
