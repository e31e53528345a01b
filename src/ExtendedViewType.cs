/// <summary>
/// Three view modes, Direct, Dynamic and None, numbered 0 to 2.
/// </summary>
public enum ExtendedViewType
{
	Direct = 0,
	Dynamic = 1,
	None = 2,
}
