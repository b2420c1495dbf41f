/*
 * Contract for a loading step that runs as a coroutine on a given MonoBehaviour and is polled for
 * completion and percent.
 */
using System.Collections.Generic;
using UnityEngine;
using CYRORIA;

public interface KLoadingDataLoader
{
    System.Collections.IEnumerator StartLoad(MonoBehaviour mono);
    bool IsFinished();
    int GetLoadPercent();
}
