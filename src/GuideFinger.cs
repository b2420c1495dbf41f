using UnityEngine;

// The tutorial finger: one sprite under the window, shown from FingerMove to StopFinger.
public class GuideFinger {
	private static GameObject sFinger;

	// Layers only matter for rendering, which has no part here.
	public static void SetParentAndLayer(Transform parent, string layer) {
		if (sFinger == null) {
			sFinger = new GameObject ("GuideFinger");
			sFinger.AddComponent<UISprite> ().spriteName = "finger";
			sFinger.AddComponent<TweenPosition> ();
		}
		sFinger.transform.parent = parent;
	}

	public static void FingerMove(Vector3 from, Vector3 to) {
		sFinger.SetActive (true);
		TweenPosition tween = sFinger.GetComponent<TweenPosition> ();
		tween.from = from;
		tween.to = to;
		tween.Reset ();
		tween.Play (true);
	}

	public static void StopFinger() {
		if (sFinger != null) {
			sFinger.SetActive (false);
		}
	}
}
