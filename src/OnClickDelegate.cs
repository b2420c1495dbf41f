/*
 * Click callback that receives the GameObject that sent the click.
 */
using UnityEngine;

public delegate void OnClickDelegate(GameObject sender);
