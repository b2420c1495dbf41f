/*
 * Success callback that is given the CYRORIA JsonData response; KLoadingNetLoader supplies one of
 * these.
 */
using CYRORIA;

public delegate void NetConnectSuccesCallback(JsonData jsonData);
