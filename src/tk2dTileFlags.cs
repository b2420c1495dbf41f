/*
 * Per-tile flip and rotation flags that can be combined as bit flags.
 */
using System;
using UnityEngine;

/// <summary>
/// The flags use bits 24 to 26, leaving the low 24 bits free; for example, FlipX | Rot90 equals
/// 0x05000000.
/// </summary>
[System.FlagsAttribute]
public enum tk2dTileFlags : int
{
    None = 0,
    FlipX = 1 << 24,
    FlipY = 1 << 25,
    Rot90 = 1 << 26,
}
