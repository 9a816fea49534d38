/// <summary>
/// Purchase catalog entry whose type, price, string id and description are set only by its
/// constructor; EMPTY marks a missing item, and GetItemTypeId casts the type to a byte.
/// </summary>
public struct PurchaseItem
{
	public static PurchaseItem EMPTY = new PurchaseItem(PurchaseItemType.NONE, 0, string.Empty, string.Empty);
	
	public int Price { get; private set; }
	public string Description { get; private set; }
	public string Id { get; private set; }
	public PurchaseItemType Type { get; private set; }

	public PurchaseItem(PurchaseItemType type, int price, string id, string description)
	{
		this.Price = price;
		this.Id = id;
		this.Description = description;
		this.Type = type;
	}

	public byte GetItemTypeId()
	{
		return (byte) Type;
	}
}
