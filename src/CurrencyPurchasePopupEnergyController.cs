/// <summary>
/// An energy row uses the soft currency row behavior unchanged.
/// </summary>
public class CurrencyPurchasePopupEnergyController : CurrencyPurchasePopupSoftCurrencyController
{
}
