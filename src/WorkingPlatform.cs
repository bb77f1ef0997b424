using System;

/// <summary>
/// The platform the input module reads. The Steam build is the PC build, so Steam reads the
/// keyboard, the mouse and the optional controller exactly as PC does.
/// </summary>
public enum WorkingPlatform
{
	PC,
	X360,
	Steam = PC
}
