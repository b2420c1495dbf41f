using UnityEngine;

/// <summary>Vector helpers.</summary>
public class KUtil
{
    public static Vector3 sResetVectorX(Vector3 v, float x)
    {
        v.x = x;
        return v;
    }

    public static Vector3 sResetVectorY(Vector3 v, float y)
    {
        v.y = y;
        return v;
    }
}
