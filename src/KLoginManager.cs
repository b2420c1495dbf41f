/// <summary>
/// The login scene's manager, named by IThirdSDK.OpenLoginMenu. The login scene is not in this project.
/// </summary>
public class KLoginManager : UnityEngine.MonoBehaviour
{
}
