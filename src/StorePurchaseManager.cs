/*
 * Passes shop purchases to the platform store: Purchase raises onItemBuySuccess or onItemBuyFail
 * when the store answers, and RestorePurchases raises onItemBuySuccess for each restored id that
 * maps to a known item, skipping ids that give a NONE item.
 */
using System;
using UnityEngine.Purchasing;

/// <summary>
/// Purchases through the platform store; only a paid answer counts as a success.
/// </summary>
public class StorePurchaseManager : IPurchaseManager
{
    public event Action<PurchaseItem> onItemBuySuccess;
    public event Action<PurchaseItem> onItemBuyFail;

    public void Purchase(PurchaseItem item)
    {
        Store.Purchase(item.Id, (id, paid) =>
        {
            Action<PurchaseItem> handler = paid ? onItemBuySuccess : onItemBuyFail;
            if (handler != null) handler(item);
        });
    }

    public void RestorePurchases()
    {
        Store.RestorePurchases(ids =>
        {
            foreach (string id in ids)
            {
                PurchaseItem item = ItemsShop.GetItemById(id);
                if (item.Type != PurchaseItemType.NONE && onItemBuySuccess != null) onItemBuySuccess(item);
            }
        });
    }
}
