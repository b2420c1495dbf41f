/// <summary>
/// Sub-panel contract: it opens with a callback to run on closing, and closes on request.
/// </summary>
public interface KSubPanelBase
{
    void OpenPanel(CommCallback closeCallback);
    void ClosePanel();
}
