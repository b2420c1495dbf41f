/*
 * On Start, iTween turns the object a quarter turn on x and back in a ping-pong loop after a 0.4
 * second delay.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour {

	void Start(){
		iTween.RotateBy(gameObject,iTween.Hash("x",.25,"easeType","easeInOutBack","loopType","pingPong","delay",.4));
	}
}
