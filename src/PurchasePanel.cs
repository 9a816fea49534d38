/*
 * Shows the description and price of one purchase item and, on Buy, passes the remembered item
 * type to the shop before hiding. Only UNLOCK_GAME maps to a shop item; any other type shows the
 * empty item.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchasePanel : UIPanel
{
    [SerializeField]
    private Text description, price;

    private PurchaseItemType itemType;

    public void Show(PurchaseItemType type)
    {
        itemType = type;
        PurchaseItem item = type == PurchaseItemType.UNLOCK_GAME ? ItemsShop.GetItemById(ItemsShop.ID_UNLOCK_GAME) : PurchaseItem.EMPTY;
        description.text = item.Description;
        price.text = item.Price.ToString();
        Show();
    }

    /// <summary>
    /// Called from UI.
    /// </summary>
    public void Buy()
    {
        ItemsShop.BuyItem(itemType);
        Hide();
    }

    /// <summary>
    /// Called from UI.
    /// </summary>
    public void Restore()
    {
        ItemsShop.RestorePurchases();
    }

    /// <summary>
    /// Called from UI.
    /// </summary>
    public void Close()
    {
        Hide();
    }
}
