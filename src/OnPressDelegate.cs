/*
 * Press callback that receives the sender GameObject and whether it is now pressed.
 */
using UnityEngine;

public delegate void OnPressDelegate(GameObject sender, bool press);
