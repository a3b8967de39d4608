/*
 * Sound effect identifiers grouped by kind. Each enum's first member is 1.
 */
using UnityEngine;

public enum E_SFX_Single
{
	Tap = 1,
	Jump,
	JumpDone,
	GetHit,
	Woosh,
	Slide,
	Aplause,
	Hit
}

public enum E_SFX_Seqence
{
	Run = 1
}

public enum E_SfxRandomType
{
	Eat = 1,
	Eat2 = 2
}
