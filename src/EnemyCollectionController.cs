/*
 * Lists the enemies the player has seen, split into light and dark side views, four per table row.
 * Start waits for the online state, keeps the seen enemies that are visible in the collection and
 * whose id lacks TUTORIAL, fills the per-side counters, then sets the row delegate and builds rows
 * for the current filter. The side buttons switch the filter and rebuild the rows, and a click on
 * an enemy opens its details popup.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common.Singleton;
using UnityEngine;

public class EnemyCollectionController : SceneController
{
    private const int listItemNumber = 4;
    public ScrollableList table;
    public GameObject emptyLabel;
    public GameObject detailContainer;
    public UILabel lightSideCounter;
    public UILabel darkSideCounter;
    public CharacterPreviewer characterPreviewer;
    private List<EnemyDM[]> currentEnemyList;
    /// <summary>
    /// Left at its default, LIGHT_SIDE, so the light side shows first.
    /// </summary>
    private Filter currentFilter;
    private List<EnemyDM> allSeenEnemies;

    private enum Filter
    {
        LIGHT_SIDE,
        DARK_SIDE,
    }

    private IEnumerator Start()
    {
        yield return StartCoroutine( InitializationManager.instance.WaitForOnline() );
        allSeenEnemies = new List<EnemyDM>();
        var profile = UserProfileManager.instance.userProfile;
        foreach ( var enemyId in profile.enemiesCollection ) {
            var enemyDM = ClientDataModel.current.enemiesDM[ enemyId ];
            if ( !enemyDM.isVisibleInCollection ){ 
                continue;
            }
            if ( enemyDM.id.IndexOf( "TUTORIAL" ) > -1 ) {    // remove TUTORIAL items
                continue;
            }
            allSeenEnemies.Add( enemyDM );
        }

        // Totals count every definition whose id lacks TUTORIAL.
        var totalEnemies = ClientDataModel.current.enemiesDM.Count(k => k.Value.id.IndexOf("TUTORIAL") == -1);  // remove TUTORIAL items
        var totalEnemiesLightSide = ClientDataModel.current.enemiesDM
                                                   .Count(k => k.Value.id.IndexOf("TUTORIAL") == -1 && k.Value.forceSide == ForceSide.LIGHT_SIDE);
        var lightSideEnemies = allSeenEnemies.Count( t => t.forceSide == ForceSide.LIGHT_SIDE );
        lightSideCounter.SetLocalizationParameters(lightSideEnemies, totalEnemiesLightSide);
        // Dark figures are whatever is not light: 30 total with 12 light gives a dark total of 18.
        darkSideCounter.SetLocalizationParameters(allSeenEnemies.Count - lightSideEnemies, totalEnemies - totalEnemiesLightSide );
        // The row delegate is set before UpdateList reloads the table.
        ConfigureTable();
        UpdateList();
    }

    private void ConfigureTable()
    {
        table.SetConfigureInstanceDelegate(ConfigureInstance);
        table.GotoTop();
    }

    private void ConfigureInstance(Transform t, int pos)
    {
        var component = t.GetComponent<EnemyCollectionItemSetController>();
        // pos is a row index into currentEnemyList; trailing slots of the last row may be null.
        component.Configure(currentEnemyList[pos], OnEnemyClicked);
    }

    private void UpdateList()
    {
        var filteredList = new List<EnemyDM>();
        var enemyCounter = 0;
        switch (currentFilter)
        {
            case Filter.DARK_SIDE:
                filteredList = allSeenEnemies.FindAll(e => e.forceSide == ForceSide.DARK_SIDE);
                break;
            case Filter.LIGHT_SIDE:
                filteredList = allSeenEnemies.FindAll(e => e.forceSide == ForceSide.LIGHT_SIDE);
                break;
            
        }

        currentEnemyList = new List<EnemyDM[]>();
        // Chunks the filtered list into rows of four: 9 enemies give rows 0, 1 and 2, the last
        // holding enemy 8 and three nulls.
        for (var i = 0; i * listItemNumber < filteredList.Count; i++) {
            var tempCollection = new EnemyDM[ listItemNumber ];
            var tempElementIndex = listItemNumber * i;
            for ( var j = 0; j < listItemNumber; j++ ) {
                tempCollection[ j ] = tempElementIndex < filteredList.Count ? filteredList[ tempElementIndex ] : null;
                enemyCounter = tempCollection[ j ] == null ? enemyCounter : ++enemyCounter;
                ++tempElementIndex;
            }
            currentEnemyList.Add( tempCollection );
        }
        // The empty label shows only when the chosen side has no seen enemies.
        emptyLabel.SetActive(currentEnemyList.Count == 0);
        table.ReloadData(currentEnemyList.Count);
    }

    public void OnLightSideClicked()
    {
        currentFilter = Filter.LIGHT_SIDE;
        UpdateList();
    }

    public void OnDarkSideClicked()
    {
        currentFilter = Filter.DARK_SIDE;
        UpdateList();
    }

    private void OnEnemyClicked(EnemyDM enemyDM)
    {
        // Opens the details popup for the clicked enemy through its own scene model.
        var model = new EnemyCollectionPopUpController.Model()
        {
            enemyDM = enemyDM,
            scene = SceneRegistry.EnemyCollectionPopUpScene
        };
        
        PopupManager.ShowPopup(model);
    }
}
