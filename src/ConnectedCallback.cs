/*
 * Void callback that receives the CYRORIA JsonData payload for a connection.
 */
using CYRORIA;

public delegate void ConnectedCallBack(JsonData jdata);
