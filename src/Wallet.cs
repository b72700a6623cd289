using BridaFen.Common.Singleton;

/// <summary>
/// The scraps (coins) the player holds during a mission: kills, sales and early waves deposit into
/// it, building, upgrading and bombing withdraw from it. Every change refreshes the coins shown.
/// </summary>
public class Wallet : DisposableSingleton<Wallet>
{
	private int _coins;

	public int coins
	{
		get { return _coins; }
	}

	/// <summary>
	/// A negative amount takes coins away, never below zero.
	/// </summary>
	public void Deposit(int amount)
	{
		_coins = System.Math.Max(0, _coins + amount);
		NotifyChange();
	}

	/// <summary>
	/// Takes the amount only if the wallet holds it all; otherwise nothing changes and false is
	/// returned.
	/// </summary>
	public bool Withdraw(int amount)
	{
		if (amount < 0 || !HasEnoughCoins(amount))
		{
			return false;
		}

		_coins -= amount;
		NotifyChange();
		return true;
	}

	public bool HasEnoughCoins(int amount)
	{
		return _coins >= amount;
	}

	private void NotifyChange()
	{
		UIManager uiManager = DisposableSingleton<UIManager>.instance;
		if (uiManager != null)
		{
			uiManager.ChangeCoinsString();
		}
	}
}
