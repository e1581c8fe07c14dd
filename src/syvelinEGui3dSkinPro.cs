/// <summary>
/// Skin choices, with Unknown at zero as the default value.
/// </summary>
public enum syvelinEGui3dSkinPro : int
{
	Unknown = 0,
	Hiqoo,
	Eve,
	Quadera
}
