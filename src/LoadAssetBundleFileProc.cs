/*
 * Callback that receives a UnityEngine.Object taken from an asset bundle file.
 */
using UnityEngine;

public delegate void LoadAssetBundleFileProc(UnityEngine.Object uObj );
