/*
 * Contract for a store that buys or restores items and reports results by events.
 */
using System;

public interface IPurchaseManager
{
    event Action<PurchaseItem> onItemBuySuccess;
    event Action<PurchaseItem> onItemBuyFail;

    void Purchase(PurchaseItem item);
    void RestorePurchases();
}
