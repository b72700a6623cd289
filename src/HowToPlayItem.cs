using System;
using BridaFen.Common.Singleton;
using UnityEngine;

/// <summary>
/// One topic row in the how-to-play list. It asks the owner whether its page is selected or new
/// instead of keeping that state itself.
/// </summary>
public class HowToPlayItem : MonoBehaviour
{
    public UILabel titleLabel;
    public UIToggle toggle;
    public GameObject newItemIndicator;
    public GameObject selected;

    private HowToPlayEventPageDM page;
    private Action onClickCallBack;
    private Func<String, bool> isNewValidator;
    private Func<String, bool> isSelectedValidator;

    /// <summary>
    /// Sets the data.
    /// </summary>
    /// <param name="page">Page.</param>
    /// <param name="isSelectedValidator">Tells whether a page is selected.</param>
    /// <param name="isNewValidator">Tells whether a page is new.</param>
    /// <param name="onClickCallBack">Called when the page is clicked.</param>
    public void SetData(HowToPlayEventPageDM page, Func<String, bool> isSelectedValidator, Func<String, bool> isNewValidator, Action onClickCallBack)
    {
        this.page = page;
        this.titleLabel.text = AppLocalization.instance.Get(this.page.titleLocalizationKey);
        this.onClickCallBack = onClickCallBack;
        this.isNewValidator = isNewValidator;
        this.isSelectedValidator = isSelectedValidator;
        
        // Both validators must be assigned before these reads, because the properties call them
        // directly.
        newItemIndicator.SetActive(this.isNewItem);
        selected.SetActive(this.isSelected);
        toggle.value = this.isSelected;
    }

    /// <summary>
    /// Raises the page click event.
    /// </summary>
    public void OnPageClick()
    {
        if (onClickCallBack != null)
        {
            onClickCallBack.Invoke();
            // Hides the new marker right away, without waiting for the row to be configured again.
            newItemIndicator.gameObject.SetActive(false);
        }
        else
        {
            Log.Warning("Missing callback ... there is no callback assigned ...");
        }
    }

    private Boolean isNewItem
    {
        get { return isNewValidator.Invoke(page.id); }
    }

    private Boolean isSelected
    {
        get { return isSelectedValidator.Invoke(page.id); }
    }
}
