/// <summary>
/// Decides whether the first-time purchase window is open for the current user. UpdateStatus sets
/// the end time to the registration timestamp plus the configured duration, and sets hasPurchased
/// when any offer's SKU appears in the user's purchases. isActive combines that flag with server
/// time and the FTUP feature flag. Until UpdateStatus runs, the end time is zero.
/// </summary>
public class FirstTimePurchaseManager : Singleton<FirstTimePurchaseManager>
{
    /// <summary>
    /// Nothing here sets this back to false, so one detected purchase closes the window for the
    /// life of this instance.
    /// </summary>
    private bool hasPurchased = false;

    private long _endTimeMilliseconds;
    public long endTimeMilliseconds { get { return _endTimeMilliseconds; } }

    /// <summary>
    /// Worked example: a 72-hour duration adds 72 * 3600000 = 259,200,000 to registrationTs.
    /// </summary>
    private long hoursToMillisecondsFactor = 3600000;

    public void UpdateStatus()
    {
        var cdm = ClientDataModel.current;

        if (cdm.ftupStoreDM == null)
        {
            // An early return leaves the previous end time and purchase flag unchanged.
            return;
        }

        _endTimeMilliseconds = Singleton<UserProfileManager>.instance.userProfile.basicUserData.registrationTs + (ClientDataModel.current.generalConfigDM.ftupDurationInHours * hoursToMillisecondsFactor);

        foreach (var offer in cdm.ftupStoreDM.Values)
        {
            if (Singleton<UserProfileManager>.instance.userProfile.purchases.ContainsKey(offer.sKU))
            {
                hasPurchased = true;
                break;
            }
        }
    }

    #region Checker
    public bool isActive()
    {
        var cdm = ClientDataModel.current;

        if (cdm == null || cdm.ftupStoreDM == null)
        {
            return false;
        }

        if (hasPurchased)
        {
            return false;
        }

        // The comparison is strict, so at exactly the end time the offer still counts as active.
        if (TimeUtility.ServerTs > endTimeMilliseconds)
        {
            return false;
        }

        if (!cdm.IsFeatureEnabled(FeatureType.FTUP))
        {
            return false;
        }

        return true;
    }
    #endregion
}
