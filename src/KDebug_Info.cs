using UnityEngine;

public class KDebug_Info : MonoBehaviour 
{
    public UILabel mLabel;

    public enum Info
    { 
       UsedMem,
    };
    public Info mInfo;

	// Use this for initialization
	void Start () 
    {
 
	}
	
	// Update is called once per frame
	void Update () 
    {
        switch (mInfo)
        { 
            case Info.UsedMem:
                // Integer division truncates, so 5,500,000 bytes shows as 5M.
                mLabel.text = "MemUsed:" + Profiler.GetMonoUsedSize() / 1024 /1024 + "M";
                break;
        }
	}
}
