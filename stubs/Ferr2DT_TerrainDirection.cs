// Stand-in for the Ferr2D terrain asset's direction enum, which is not in this tree: only the member its caller uses.
public enum Ferr2DT_TerrainDirection
{
	Top
}
