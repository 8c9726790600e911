/*
 * Serializable two-value enum naming a fade direction: In or Out.
 */
using System;

[Serializable]
public enum Fade
{
	In,
	Out
}
