/*
 * The level's play state: resetLevel sets gsPlaying, its only value, and AimableScript steers only
 * then.
 */
using System;

public enum GameState
{
	gsPlaying
}
