/*
 * Popup with an optional center button and optional content loaded at runtime. Start reads the
 * model, sets the button label and force side, starts loading content when an asset name is given,
 * and hides the center button when no action is set. LoadDynamicContent loads the prefab through
 * the proxy (adding one to the container if none is assigned), applies the force side and sizes
 * the container to the loaded widget. Back runs the center action when one exists, otherwise the
 * left button.
 */
using System.Collections;
using UnityEngine;

public class ThreeOptionsPopUpController : PopupController 
{ 
    public class Model : PopupDataModel
    {
        public AssetDM dynamicContent;
        public ForceSide forceSide;
        public string centerLabel;
        public System.Action centerAction;
    }

    public UIButton centerButton;
    public UILabel centerButtonLabel;
    public GameObject dynamicContentContainer;
    public PrefabProxy prefabProxyReference;

    private Model popupModel;

    protected override void Start()
    {
        base.Start();

        // The model is expected to be a Model; the lines below use popupModel without a null
        // check.
        popupModel = model as Model;
        // An empty label keeps whatever text the prefab already has.
        if (!string.IsNullOrEmpty(popupModel.centerLabel))
        {
            centerButtonLabel.text = popupModel.centerLabel;
        }

        gameObject.SetForceSide(popupModel.forceSide);
        
        if (popupModel.dynamicContent != null && !string.IsNullOrEmpty(popupModel.dynamicContent.assetName))
        {
            // Load prefab if needed
            StartCoroutine(LoadDynamicContent());
        }

        if (popupModel.centerAction == null)
        {
            Log.Warning(this, "Missing other action ... !!! hiding other action button");
            centerButton.gameObject.SetActive(false);
        }
    }

    private IEnumerator LoadDynamicContent()
    {
        if (prefabProxyReference == null)
        {
            Log.Warning("Unable to download dynamic data ... prefabproxy reference is missing");
            prefabProxyReference = dynamicContentContainer.AddComponent<PrefabProxy>();
        }

        yield return StartCoroutine(prefabProxyReference.ChangeAssetCoroutine(popupModel.dynamicContent.assetName, 
                                                                              popupModel.dynamicContent.bundleId
                                                                              ));

        // A failed load leaves Prefab null, so no force side or resizing is applied.
        if (prefabProxyReference.Prefab == null)
        {
            yield break;
        }

        prefabProxyReference.Prefab.SetForceSide(popupModel.forceSide);

        UIWidget loadedWidget = prefabProxyReference.Prefab.GetComponent<UIWidget>();
        if (loadedWidget != null)
        {
            UIWidget parentWidget = dynamicContentContainer.GetComponent<UIWidget>();
            // The container takes the loaded widget's size; the container is expected to carry a
            // UIWidget.
            parentWidget.width = loadedWidget.width;
            parentWidget.height = loadedWidget.height;
        }
    }

    public override void OnBackButton()
    {
        // Back goes to the center action when one exists, otherwise behaves like the left button.
        if (popupModel.centerAction == null)
            OnLeftButton();
        else
            OnOtherButton();
    }

    public virtual void OnOtherButton()
    {
        // The popup is destroyed before the center action runs, so the action runs after the popup
        // is gone.
        PopupManager.DestroyPopup(model);
        if (model == null)
        {
            Log.Warning("This popUp model is null.. this is right?");
            return;
        }
        if (popupModel.centerAction != null)
        {
            popupModel.centerAction();
        }
    }
}
