/// <summary>
/// Lists eight element kinds, from scalars and strings to vectors and colors.
/// </summary>
public enum ArrayType
{
	Float,
	Int32,
	Bool,
	String,
	Vector2,
	Vector3,
	Quaternion,
	Color
}
