/*
 * Supplies Unity's NetworkReachability through an interface, so implementations can be
 * substituted.
 */
using UnityEngine;

public interface INetworkStatusProvider 
{
	NetworkReachability GetReachability();
}
