/// <summary>
/// Names three axes by their lowercase letters: x, y and z.
/// </summary>
public enum eLocalAxis
{
	x,
	y,
	z
}
