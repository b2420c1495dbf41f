/*
 * Contract for a loading step that supplies a NetAction, its request data, success and failure
 * callbacks, and a finished flag.
 */
using CYRORIA;

public interface KLoadingNetLoader
{
    NetAction GetNetActionID();
    NetConnectSuccesCallback GetConnectSuccessCallback();
    CommCallback GetConnectFailedCallback();
    GetNetActionData GetNetActionData();
    bool IsNetProcFinish();
}
