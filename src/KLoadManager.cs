using UnityEngine;

/// <summary>
/// Scene changes: a runner object on the player loop sends the net loader's request, waits until the
/// loader is finished, then loads the scene (callers set statics right after the call).
/// </summary>
public class KLoadManager : MonoBehaviour
{
	private XS_Scene mScene;
	private KLoadingNetLoader mNetLoader;

	public static void GoSceneWithLoading(XS_Scene scene, KLoadingDataLoader dataLoader, KLoadingNetLoader netLoader)
	{
		KLoadManager runner = new GameObject("LoadManager").AddComponent<KLoadManager>();
		runner.mScene = scene;
		runner.mNetLoader = netLoader;
		if (netLoader != null)
		{
			KCoreManager.inst.mConnectPanel.Connect(netLoader.GetNetActionID(), netLoader.GetNetActionData(), netLoader.GetConnectSuccessCallback(), netLoader.GetConnectFailedCallback());
		}
	}

	/// <summary>No loading camera is drawn here: the fade has nothing to do.</summary>
	public static void sSetCameraFadeOut()
	{
	}

	void Update()
	{
		if (mNetLoader == null || mNetLoader.IsNetProcFinish())
		{
			Destroy(gameObject);
			Application.LoadLevel(mScene.ToString());
		}
	}
}
