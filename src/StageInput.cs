using UnityEngine;

/// <summary>
/// World map input: dragging moves the map sideways (mMap) while the scene is in STAGE status;
/// MISSION status (a window is open) blocks it.
/// </summary>
public class StageInput : MonoBehaviour
{
	public enum StageSceneStatus
	{
		STATUS_STAGE,
		STATUS_MISSION,
	}

	public static StageSceneStatus status = StageSceneStatus.STATUS_STAGE;
	/// <summary>Map offset that brings each stage into view.</summary>
	public static float[] stageOffset = { 0, 0, 200, 400 };
	public Transform mMap;

	bool mDragging;
	float mLastX;

	/// <summary>Scrolls the map so that offset dis is in view.</summary>
	public void MoveMap(float dis)
	{
		mMap.localPosition = new Vector3(-dis, 0, 0);
	}

	public void ResetMap()
	{
		mMap.localPosition = Vector3.zero;
	}

	/// <summary>Drops a drag in progress.</summary>
	public void ResetStageInput()
	{
		mDragging = false;
	}

	void Update()
	{
		if (!Input.GetMouseButton(0) || status != StageSceneStatus.STATUS_STAGE)
		{
			mDragging = false;
			return;
		}
		if (mDragging)
		{
			float x = mMap.localPosition.x + Input.mousePosition.x - mLastX;
			mMap.localPosition = new Vector3(System.Math.Min(0, System.Math.Max(x, -stageOffset[stageOffset.Length - 1])), 0, 0);
		}
		mDragging = true;
		mLastX = Input.mousePosition.x;
	}
}
