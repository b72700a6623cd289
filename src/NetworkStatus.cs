/*
 * Tracks network reachability and raises NetworkStatusChanged whenever a check finds a value
 * different from the last one stored. A coroutine started in Start re-checks every PollingPeriod
 * seconds, and setting or clearing a provider forces an immediate check. While a provider is
 * registered, its answer replaces Unity's internetReachability.
 */
using System.Collections;
using UnityEngine;

public class NetworkStatus : Singleton<NetworkStatus>
{
	public delegate void NetworkStatusChangedCallback();
	public event NetworkStatusChangedCallback NetworkStatusChanged;

	const float PollingPeriod = 10f;

	private	UnityEngine.NetworkReachability _reachability          = UnityEngine.NetworkReachability.NotReachable;
	private	INetworkStatusProvider			_provider              = null;

	// Constructor
	public NetworkStatus() : base()
	{
		Log.Info("Network status started " + UnityEngine.Application.internetReachability);
		// Seeds the stored value so the first poll raises no event unless reachability has
		// actually moved since construction.
		_reachability = UnityEngine.Application.internetReachability;
	}
	
	// Accessors
	public UnityEngine.NetworkReachability Reachability { get { return _reachability; } }
	
	// Change provider, return false for failure
	public bool SetProvider(INetworkStatusProvider provider)
	{
		// Only one provider can be registered at a time; a second one is refused until the first
		// unsets itself.
		if (_provider != null)
		{
			return false;
		}
		_provider = provider;
		DoCheck();
		return true;
	}

	// Only unset you own provider, return false for failure
	public bool UnsetProvider(INetworkStatusProvider provider)
	{
		// Reference comparison, so a caller can only remove the provider it registered; passing
		// null when none is set succeeds and just re-checks.
		if (_provider != provider)
		{
			return false;
		}
		_provider = null;
		DoCheck();
		return true;
	}

	// User coroutine
	private void Start()
	{
		StartCoroutine(CheckStatus());
	}

	// Actual test
	private void DoCheck()
	{
		UnityEngine.NetworkReachability reachability = _provider != null ? _provider.GetReachability() : UnityEngine.Application.internetReachability;

		// Listeners fire only on a change, so polls with an unchanged value stay silent.
		if (reachability != _reachability)
		{
			Log.Info("Network status changed from:{0} to:{1}", _reachability, reachability);
			_reachability = reachability;
			if (NetworkStatusChanged != null)
			{
				NetworkStatusChanged();
			}
		}
	}

	// Checker
	private IEnumerator CheckStatus()
	{
		while (true)
		{
			DoCheck();
			yield return new WaitForSeconds(PollingPeriod);
		}
	}
}
