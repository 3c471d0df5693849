/// <summary>
/// Item ids as the spots hand them to AddItem; the same numbers as the GetItem flags.
/// </summary>
public static class Item
{
    public const int Turn = 2;
    public const int Candle = 4;
}
