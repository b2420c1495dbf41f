/*
 * Delegate for a parameterless callback that returns an int result.
 */
using UnityEngine;

public delegate int CallbackWithInt();
