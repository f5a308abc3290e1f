/*
 * Tile flip and rotation flags on bits 24 to 26, so they combine with each other and leave the
 * lower 24 bits clear.
 */
using System;
using UnityEngine;

/// <summary>
/// Tile flags control flipping and rotations
/// </summary>
// Actual values are important
[System.Flags]
public enum tk2dTileFlags {
	None = 0,			// 0 has no effect
    FlipX = 1 << 24,    // 16777216 Flips the tile horizontally
    FlipY = 1 << 25,    // 33554432 Flips the tile vertically
	Rot90 = 1 << 26,	// 67108864 Rotates the tile 90 degrees
}
