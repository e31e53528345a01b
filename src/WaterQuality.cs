/// <summary>
/// Three quality levels numbered Low 0, Medium 1 and High 2, so higher quality has the larger
/// value.
/// </summary>
public enum WaterQuality
{
	High = 2,
	Medium = 1,
	Low = 0,
}
