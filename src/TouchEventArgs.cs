/*
 * Holds a touched screen position and a float distance as event data, printable as one
 * tab-separated line.
 */
using System;

using UnityEngine;

public class TouchEventArgs : EventArgs
{
	public Vector2 touchedPos;
	public float twoMvDis;


	public TouchEventArgs(Vector2 pos,float mvDis)
	{
		this.touchedPos = pos;
		this.twoMvDis = mvDis;
	}

	public override string ToString ()
	{
		return string.Format ("touchedPos: {0}\t twoMvDis: {1}", touchedPos, twoMvDis);
	}
}
