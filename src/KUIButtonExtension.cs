using UnityEngine;

/// <summary>UIButton helpers.</summary>
public static class KUIButtonExtension
{
    /// <summary>Enables or disables the button (a disabled button takes no click) and greys its sprites.</summary>
    public static void KSetIsEnable(this UIButton b, bool enable)
    {
        b.isEnabled = enable;
        foreach (UISprite sprite in b.GetComponentsInChildren<UISprite>())
        {
            sprite.color = enable ? Color.white : Color.gray;
        }
    }

    public static void KSetButtonLabel(this UIButton b, string text)
    {
        b.GetComponentInChildren<UILabel>().text = text;
    }

    /// <summary>Turns hover/press colouring on or off; the stand-in draws no tint, so nothing to do.</summary>
    public static void SetEnableMouseHoverOrPress(this UIButton b, bool enable)
    {
    }
}
