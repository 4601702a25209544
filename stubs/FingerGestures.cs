// Stand-in for FingerGestures: the tap event, raised by the host for a tap on the screen.
using System;
using UnityEngine;

public class FingerGestures
{
	public static event Action<int, Vector2, int> OnFingerTap;

	public static void RaiseTap(Vector2 fingerPos)
	{
		if (OnFingerTap != null)
			OnFingerTap(0, fingerPos, 1);
	}
}
