/*
 * Holds serializable settings for one terrain segment: the direction it applies to, its offsets,
 * and the rectangles for its caps and body. The constructor defaults to a single 50 by 50 body
 * rectangle at the origin, applied to Top.
 */
using System;
using UnityEngine;

[Serializable]
public class Ferr2DT_SegmentDescription
{
	public Ferr2DT_SegmentDescription()
	{
		body = new Rect[]{
			new Rect(0, 0, 50, 50)
		};
		applyTo = Ferr2DT_TerrainDirection.Top;
	}
	
	public Ferr2DT_TerrainDirection applyTo;
	
	public float zOffset;
	public float yOffset;
	
	public Rect leftCap;
	public Rect innerLeftCap;
	public Rect rightCap;
	public Rect innerRightCap;
	public Rect[] body;
	public float capOffset;
}
