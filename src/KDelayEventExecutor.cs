using UnityEngine;

/// <summary>Runs a callback once after a delay, on the player loop (a hidden runner object counting Time.deltaTime).</summary>
public class KDelayEventExecutor : MonoBehaviour
{
    private CommCallback mCallback;
    private float mRemain;

    public static void sDelayExecute(CommCallback cb, float seconds)
    {
        GameObject go = new GameObject("KDelayEventExecutor");
        KDelayEventExecutor executor = go.AddComponent<KDelayEventExecutor>();
        executor.mCallback = cb;
        executor.mRemain = seconds;
    }

    void Update()
    {
        mRemain -= Time.deltaTime;
        if (mRemain > 0)
        {
            return;
        }
        Destroy(gameObject);
        if (mCallback != null)
        {
            CommCallback cb = mCallback;
            mCallback = null;
            cb();
        }
    }
}
