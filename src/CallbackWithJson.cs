using UnityEngine;
using CYRORIA;

/// <summary>
/// JsonData here is the type brought in by the CYRORIA using directive, not a Unity type.
/// </summary>
public delegate void CallbackWithJson( JsonData data );
