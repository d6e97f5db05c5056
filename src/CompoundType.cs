/// <summary>
/// Flowers and the bouquets two different flowers make.
/// </summary>
public enum CompoundType
{
    flower_1,
    flower_2,
    flower_3,
    bouquet_1,
    bouquet_2,
    bouquet_3
}
