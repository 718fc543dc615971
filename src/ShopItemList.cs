/// <summary>
/// Holds a single shop item, SI_Umbrella, with the value 0.
/// </summary>
public enum ShopItemList
{
	SI_Umbrella,
}
