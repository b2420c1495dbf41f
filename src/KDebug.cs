using UnityEngine;

/// <summary>Debug helpers.</summary>
public class KDebug
{
    /// <summary>Gives the asset loader its coroutine host; no asset bundles are loaded here, so nothing to do.</summary>
    public static void InitKCoreManagerAssetLoader(MonoBehaviour mono)
    {
    }
}
