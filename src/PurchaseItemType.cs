/// <summary>
/// Buyable item kinds; NONE marks no item, and restored entries of that kind are skipped.
/// </summary>
public enum PurchaseItemType { NONE, UNLOCK_GAME }
