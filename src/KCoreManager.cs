using UnityEngine;

/// <summary>The core object every scene holds: loads the game data and the text table once, holds the connection panel.</summary>
public class KCoreManager : MonoBehaviour
{
    public static KCoreManager inst;
    private static bool sDataLoaded;

    public KConnectPanel mConnectPanel;
    public KMainSceneManager mMainSceneManager;
    public MissionScript mMisstionScript;
    public KCharInfoPanelManager mCharInfoPanelManager;

    void Awake()
    {
        inst = this;
        if (!sDataLoaded)
        {
            KGameData.sLoadAll();
            KMulLanguage.sLoad();
            sDataLoaded = true;
        }
    }

    public static KCoreManager GetInst()
    {
        return inst;
    }

    public static KConnectPanel sGetConnectPanel()
    {
        return inst == null ? null : inst.mConnectPanel;
    }
}
