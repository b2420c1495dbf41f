/*
 * Replaces its own GameObject with a clone of mPrefab, copying its parent, scale and local
 * position, and then destroys itself.
 */
using UnityEngine;

public class KBlackMarketGridSpawner : MonoBehaviour
{
    public GameObject mPrefab;

    public void SetPrefab()
    {
        GameObject go = (GameObject)GameObject.Instantiate(mPrefab);
        go.transform.parent = gameObject.transform.parent;
        go.transform.localScale = gameObject.transform.localScale;
        go.transform.localPosition = gameObject.transform.localPosition;

        Destroy(gameObject);

    }

    void Awake()
    {

    }

}
