/*
 * On each OnGUI pass, Unity's immediate-mode GUI draws text about iTween and a button that opens
 * the iTween site when clicked.
 */
using UnityEngine;

public class SampleInfo : MonoBehaviour {
	void OnGUI () {
		GUILayout.Label("iTween can spin, shake, punch, move, handle audio, fade color and transparency \nand much more with each task needing only one line of code.");
		// The BeginHorizontal and EndHorizontal calls must stay paired so GUILayout can lay out
		// this row.
		GUILayout.BeginHorizontal();
			GUILayout.Label("iTween works with C#, JavaScript and Boo. For full documentation and examples visit:");
			if(GUILayout.Button("http://itween.pixelplacement.com")) {
				Application.OpenURL("http://itween.pixelplacement.com");
			}
		GUILayout.EndHorizontal();
	}
}
