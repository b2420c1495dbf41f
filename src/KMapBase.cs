using UnityEngine;

/// <summary>
/// Base of a scrollable map: scroll moves this object by a screen-pixel delta, kept within the size
/// that GetSize gives so that the map still covers the 960x640 screen.
/// </summary>
public class KMapBase : MonoBehaviour
{
    private const float SCREEN_WIDTH = 960;
    private const float SCREEN_HEIGHT = 640;

    private float mLimitX = 0;
    private float mLimitY = 0;

    protected void Awake()
    {
    }

    public virtual void Init()
    {
        Vector2 size = GetSize();
        mLimitX = System.Math.Max(0, (size.x - SCREEN_WIDTH) / 2);
        mLimitY = System.Math.Max(0, (size.y - SCREEN_HEIGHT) / 2);
    }

    public virtual Vector2 GetSize()
    {
        return new Vector2(SCREEN_WIDTH, SCREEN_HEIGHT);
    }

    /// <summary>
    /// Returns the offset really moved, which is less than asked at a border.
    /// </summary>
    public Vector2 scroll(float deltaX, float deltaY)
    {
        Vector3 pos = this.transform.localPosition;
        float x = System.Math.Min(mLimitX, System.Math.Max(-mLimitX, pos.x + deltaX));
        float y = System.Math.Min(mLimitY, System.Math.Max(-mLimitY, pos.y + deltaY));
        this.transform.localPosition = new Vector3(x, y, pos.z);
        return new Vector2(x - pos.x, y - pos.y);
    }

    public bool AtHorizontalBorder()
    {
        float x = this.transform.localPosition.x;
        return x <= -mLimitX || x >= mLimitX;
    }
}
