using UnityEngine;

/// <summary>
/// The framework's Singleton under the name the files use without importing its namespace; it shares
/// the one instance of BridaFen.Common.Singleton.Singleton.
/// </summary>
public class Singleton<T> : BridaFen.Common.Singleton.Singleton<T> where T : MonoBehaviour
{
}
