/// <summary>
/// Declares an empty MonoBehaviour with no fields or methods.
/// </summary>
public class Test : UnityEngine.MonoBehaviour {

}
