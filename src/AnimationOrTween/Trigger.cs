/*
 * Input and state events that can start a tween. They cover click, hover, press, activate,
 * double-click and select, with true/false variants.
 */
namespace AnimationOrTween
{
	public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
    }
}
