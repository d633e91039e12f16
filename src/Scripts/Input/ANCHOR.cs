/// <summary>
/// Nine anchor points of a GUI element: upper, middle or lower, each with left, centre or right.
/// </summary>
public enum ANCHOR
{
	UpperLeft,
	UpperCenter,
	UpperRight,
	MiddleLeft,
	MiddleCenter,
	MiddleRight,
	LowerLeft,
	LowerCenter,
	LowerRight
}
