/*
 * Callback that receives an AssetBundle once it has been loaded.
 */
using UnityEngine;

public delegate void LoadAssetBundleProc( AssetBundle assetBundle );
