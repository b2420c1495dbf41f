/*
 * On Start, iTween moves the object 2 units on x and back in a ping-pong loop, easing in and out,
 * after a 0.1 second delay.
 */
using UnityEngine;

public class MoveSample : MonoBehaviour {

	void Start(){
		iTween.MoveBy(gameObject,iTween.Hash("x",2,"easeType","easeInOutExpo","loopType","pingPong","delay",.1));
	}
}
