/*
 * Names why an attempt failed; restartAfterFailure logs it, and acid is its only value.
 */
using System;

public enum CauseOfDeath
{
	codAcid
}
