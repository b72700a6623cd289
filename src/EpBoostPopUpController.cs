/*
 * Runs a popup where the player picks how many event point boosts to spend, using a slider whose
 * evenly spaced stops are the child labels of sliderNumbersContainer. Once online, Initialize
 * writes each boost tier's quantity into those labels in ascending order, so label index i and
 * tier index i describe the same tier. Every later conversion goes between slider value, label
 * index and label text. Moving the slider highlights the nearest stop, caps it at what the player
 * owns and shows the bonus. A finished drag snaps onto the highlighted stop, and the right button
 * writes the choice back into the popup model.
 */
using System;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using UnityEngine;

public class EpBoostPopUpController : PopupController
{
  public class Model : PopupDataModel
  {
    public ModelParams modelParams;
  }

  private Model datamodel;
  public class ModelParams
  {
    public int epBoostUsed;
    public float epBonusPercentage;
  }

  public GameObject selector;

  public GameObject sliderNumbersContainer;

  public UILabel epBonusAmountLabel;
  public UILabel myEpBoostNumberLabel;
  public UILabel myEpBoostLabel;
  public UISlider slider;

  public Color numberHighlightColor;
  public Color numberNormalColorLightSide;
  public Color numberNormalColorDarkSide;

  /// <summary>
  /// -1 marks the maximum as not yet found, and the getter rescans until some label text parses.
  /// </summary>
  private int _maxEPBoostNumber = -1;
  private List<UILabel> _numberLabels;

  private int lastHighlightedLabelIndex;
  /// <summary>
  /// Original color of the highlighted label, kept so it can be restored. It is empty before the
  /// first highlight.
  /// </summary>
  private Color? lastHighlightedLabelColor;
  private int userEpBoostAmount;

  private List<EventPointsBoostDM> _eventPointsBoostDMList;

  private List<UILabel> numberLabels
  {
    get
    {
      if(_numberLabels == null)
      {
        UILabel[] labels = sliderNumbersContainer.GetComponentsInChildren<UILabel>();
        _numberLabels = new List<UILabel>(labels);
      }
      return _numberLabels;
    }
  }

  private int maxEPBoostNumber
  {
    get
    {
      if(_maxEPBoostNumber == -1 && numberLabels != null && numberLabels.Count > 0)
      {
        for(int i = 0; i < numberLabels.Count; i++)
        {
          int currentLabelValue;
          if(int.TryParse(numberLabels[i].text, out currentLabelValue))
          {
            if(currentLabelValue > _maxEPBoostNumber)
            {
              _maxEPBoostNumber = currentLabelValue;
            }
          }
        }
      }

      return _maxEPBoostNumber;
    }
  }

  private List<EventPointsBoostDM> eventPointsBoostDMList
  {
    get
    {
      if(_eventPointsBoostDMList == null)
      {
        _eventPointsBoostDMList = new List<EventPointsBoostDM>();
        foreach(string key in ClientDataModel.current.eventPointsBoostDM.Keys)
        {
          EventPointsBoostDM eventPointsBoostDM = ClientDataModel.current.eventPointsBoostDM[key];
          _eventPointsBoostDMList.Add(eventPointsBoostDM);
        }
        // Sorting by quantity ascending fixes the order in which the slider labels are filled.
        _eventPointsBoostDMList.Sort((x, y) =>
        {
          if(x.quantity < y.quantity)
          {
            return -1;
          }
          else if(x.quantity > y.quantity)
          {
            return 1;
          }
          return 0;
        });
      }
      return _eventPointsBoostDMList;
    }
  }

  protected override void Start()
  {
    Singleton<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.OnlineReady, Initialize);
    if(model == null && Application.isEditor)
    {
      Singleton<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.BootReady, Singleton<InitializationManager>.instance.GoOnline);
    }
  }

  private void Initialize()
  {
    datamodel = model as Model;

    slider.onDragFinished += OnDragFinishedHandler;
    SetupNumberLabels();
    userEpBoostAmount = Singleton<UserProfileManager>.instance.userProfile.epBoostAmount;
    myEpBoostNumberLabel.text = userEpBoostAmount.ToString();
    // Owning no boosts freezes the slider on whatever stop the previous choice maps to.
    if (userEpBoostAmount <= 0) {
      slider.enabled = false;
    }
    // Maps the previous choice to the slider position of its matching stop.
    float sliderValue = GetPercentageByNumberValue(datamodel.modelParams.epBoostUsed);
    slider.value = sliderValue;
    HighlightNumberByPercentage(sliderValue);
  }

  private void SetupNumberLabels()
  {
    if(numberLabels != null)
    {
      int labelIndex = 0;
      foreach(UILabel label in numberLabels)
      {
        // Label i gets tier i's quantity, so the list has to hold at least as many tiers as there
        // are labels.
        label.text = eventPointsBoostDMList[labelIndex++].quantity.ToString();
      }
    }
  }

  public void OnSliderValueChange()
  {
    HighlightNumberByPercentage(slider.value);
    // Example with stops 0, 1, 3 and 5 and 2 boosts owned: picking 5 fails this check, the scan's
    // last match is index 1 (value 1), and the slider moves to 1/3.
    if(userEpBoostAmount < GetNumberValueByPercentage(slider.value))
    {
      // Snap to the highest stop the owned amount covers.
      int affordableIndex = 0;
      for(int i = 0; i < numberLabels.Count; i++)
      {
        int labelValue;
        if(int.TryParse(numberLabels[i].text, out labelValue) && labelValue <= userEpBoostAmount)
        {
          affordableIndex = i;
        }
      }
      slider.value = GetPercentageByNumberIndex(affordableIndex);
    }
    float epBoostMultiplier = GetEPBonusMultiplier(GetNumberValueByPercentage(slider.value));
    epBonusAmountLabel.text = String.Format("+{0}%",Mathf.RoundToInt(epBoostMultiplier * 100f) - 100);
  }

  private void OnDragFinishedHandler()
  {
    // Leaves the handle exactly on the stop nearest to where the drag ended, rather than between
    // stops.
    slider.value = GetPercentageByNumberIndex(lastHighlightedLabelIndex);
  }

  public float GetEPBonusMultiplier(int epPointsAmount)
  {
    // Finds the tier through its label's position. An amount that matches no label falls back to
    // index 0, the smallest tier.
    int index = GetNumberIndexByNumberValue(epPointsAmount);
    if(eventPointsBoostDMList != null && eventPointsBoostDMList.Count > 0  
      && index < eventPointsBoostDMList.Count)
    {
      return eventPointsBoostDMList[index].multiplier;
    }
    else
    {
      Log.Warning("No Event Points Boost data for index {0}? Check the data model. Current data: {1}",index, eventPointsBoostDMList);
    }
    return 0f;
  }

  public void HighlightNumberByPercentage(float value)
  {
    int currentLabelIndex = 0;
    if(numberLabels != null)
    {
      currentLabelIndex = GetNumberIndexByPercentage(value);
      // Restores the previous label before capturing the new one's color, so highlighting the same
      // stop twice never records the highlight color as its original.
      if(lastHighlightedLabelColor.HasValue)
      {
        numberLabels[lastHighlightedLabelIndex].color = lastHighlightedLabelColor.Value;
      }
      lastHighlightedLabelColor = numberLabels[currentLabelIndex].color;
      numberLabels[currentLabelIndex].color = numberHighlightColor;
    }

    lastHighlightedLabelIndex = currentLabelIndex;
  }

  private int GetNumberValueByPercentage(float value)
  {
    int currentLabelIndex = GetNumberIndexByPercentage(value);
    int currentLabelValue;
    int.TryParse(numberLabels[currentLabelIndex].text, out currentLabelValue);
    return currentLabelValue;
  }

  private float GetPercentageByNumberValue(int number)
  {
    if (numberLabels != null) 
    {
      for (int i = 0; i < numberLabels.Count; i++) 
      {
        if (number.ToString() == numberLabels[i].text) {
          // The first label whose text equals the number wins, so with 5 labels, index 2 gives 2/4
          // = 0.5. No match gives 0, the first stop.
          return i / (float)(numberLabels.Count - 1);
        }
      }
    }

    return 0f;
  }

  private int GetNumberIndexByPercentage(float value)
  {
    if(numberLabels != null)
    {
      // Picks the nearest stop: with 5 labels, 0.6 × 4 = 2.4 rounds to index 2.
      return Mathf.RoundToInt(value * (numberLabels.Count - 1));
    }
    return 0;
  }

  private int GetNumberIndexByNumberValue(int epPointsAmount)
  {
    return GetNumberIndexByPercentage(GetPercentageByNumberValue(epPointsAmount));
  }

  private float GetPercentageByNumberIndex(int index)
  {
    int currentLabelValue = 0;
    if(numberLabels != null)
    {
      // Goes through the label text back to a position, so duplicate label values resolve to the
      // first of them.
      int.TryParse(numberLabels[index].text, out currentLabelValue);
    }

    return GetPercentageByNumberValue(currentLabelValue);
  }

  public override void OnRightButton()
  {
    datamodel.modelParams.epBoostUsed = GetNumberValueByPercentage(slider.value);
    // Holds the tier's multiplier, such as 1.25, as returned by GetEPBonusMultiplier.
    datamodel.modelParams.epBonusPercentage = GetEPBonusMultiplier(datamodel.modelParams.epBoostUsed);
    base.OnRightButton();
  }
}
