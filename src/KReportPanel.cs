using UnityEngine;

/// <summary>
/// The bug and advice report part of the settings panel.
/// </summary>
public class KReportPanel : MonoBehaviour
{
    public KConnectPanel mConnectPanel;
}
