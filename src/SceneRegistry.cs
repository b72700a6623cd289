/*
 * Lists the scenes and popups a button can be set to open, one member for each. Each member's
 * number comes from its position, starting at zero, so the first member is what an unset field
 * holds.
 */
using System;

//Enum to set the scene that has to be open when click on that button
public enum SceneRegistry
{
	/// <summary>
	/// Default is the zero value, so a field that was never assigned reads as Default.
	/// </summary>
	Default,
	/// <summary>
	/// _NULL has the value one and is a separate member; it is not the zero default.
	/// </summary>
	_NULL,
	SplashScene,
	LoadingPopupScene,
	GenericPopUpScene,
	PromotionScene,
	CrawlIntroScene,
	StageSelectionScene,
	PlanetSelectionScene,
	MiniGameScene,
	TowersScene,
	TowerDetailScene,
	TrophyScene,
	EnemyCollectionScene,
	ChampionCollectionScene,
	TutorialBeginScene,
	TutorialEmptyTransitionScene,
	InventoryScene,
	StoreScene,
	AlvaLorScene,
	GachaAnimationScene,
	GachaChampionResultsScene,
	GachaBadgeResultsScene,
	GachaResultsPopupScene,
	GachaResultsInfoPopupScene,
	ChampionDetailsScene,
	CollectionEnemiesScene,
	DebugScene,
	SettingsPopUpScene,
	MiniGameEndingPopUpScene,
	MiniGameAchievedTrophyPopUpScene,
	MiniGameDifficultyUnlockedPopUpScene,
	LoginPopUpScene,
	InboxPopUpScene,
	AskAndSendLivesPopUpScene,
	PlanetAchievementPopUpScene,
	AchievementPopUpScene,
	ChangeNamePopUpScene,
	RelicSelectionPopUpScene,
	TutorialDialogPopUpScene,
	PausePopUpScene,
	DynamicTutorialPopupScene,
	UserProfilePopUpScene,
	ConnectWithFacebookPopupScene,
	WaveDialogPopUpScene,
	StorePopupScene,
	CurrencyPurchasePopupScene,
	PurchaseConfirmationPopupScene,
	PurchaseConfirmationBigPopupScene,
	InventoryDetailPopUpScene,
	ChampionCollectionDetailsPopUpScene,
	PreBattleEventBoardScene,
	EventChallengeCenterScene,
	EventChampionPromotion,
	EventDailyLeaderboardScene,
	EventHowToPlayScene,
	EventHowToPlayFirstTimeHelpPopUpScene,
	EventPreviousResult,
	EventRewardScene,
	EventRewardPopupScene,
	EventCenterScene,
	EventRewardSceneController,
	EventResultsScene,
	PlayWithBoostHelpPopUp,
	PreBattleArenaBoardScene,
	EpBoostPopUp,
	ArenaDailyLeaderboardScene,
	ArenaPostBattleHelpScene,
	TasksScene,
	TaskDetailPopupScene,
	TaskAcceleratorPopupScene,
	TaskAcceleratorPurchaseConfirmationPopupScene,
	TaskChampionRequirementsPopupScene,
	LevelUpPopUpScene,
	ChampionPerksScene,
	PerkTreePopUpScene,
	StageSelectionInfoPopupScene,
	EnemyCollectionPopUpScene,
	RevivePopUpScene,
	MiniGameEndingRoulettePopupScene,
	ChampionSelectorScene,
	ChampionSelectorPopupScene,
	PreBattlePopupScene,
	PreBattleLockMissionPopUp,
	MigrationTutorialScene,
	RateThisAppPopUpScene,
	HowToGetItemPopupScene,
	WebViewScene,
	UseXpItemsPopUpScene,
	/// <summary>
	/// Add new scenes after this line: inserting one earlier shifts the number of every later
	/// member and changes any value stored or sent as a number.
	/// </summary>
	RaidRefreshUpScene
}
