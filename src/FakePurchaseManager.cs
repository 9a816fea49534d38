/*
 * Purchase manager that logs each purchase and at once reports it as successful to any subscriber;
 * RestorePurchases only logs, and onItemBuyFail is never raised.
 */
using System;
using UnityEngine;

public class FakePurchaseManager : IPurchaseManager
{
    public event Action<PurchaseItem> onItemBuySuccess;
    public event Action<PurchaseItem> onItemBuyFail;

    public void Purchase(PurchaseItem item)
    {
        Debug.Log("[DRADEROEditorPurchaseManager]: " + item);

        if (onItemBuySuccess == null)
        {
            return;
        }

        onItemBuySuccess.Invoke(item);
    }

    public void RestorePurchases()
    {
        Debug.Log("[DRADEROEditorPurchaseManager]: RestorePurchases");
    }
}
