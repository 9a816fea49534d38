/*
 * Static shop that maps item types to catalog entries and hands purchases to a
 * StorePurchaseManager it creates on first use. The manager's success and failure events come back
 * to the shop's handlers, which apply the item's effect and then report the result through
 * onItemBuy. For UNLOCK_GAME, that effect is unlocking the full game and saving settings.
 * InitPurchase only broadcasts onPurchaseInit and does not start a purchase. GetItemById finds
 * catalog entries by their string id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ItemsShop
{
    public const string ID_UNLOCK_GAME = "unlock_game";

    public static event Action<PurchaseItemType, PurchaseResult> onItemBuy;
    public static event Action<PurchaseItemType> onPurchaseInit;

    private static Dictionary<PurchaseItemType, PurchaseItem> items =
        new Dictionary<PurchaseItemType, PurchaseItem>()
        {
            {PurchaseItemType.UNLOCK_GAME, new PurchaseItem(PurchaseItemType.UNLOCK_GAME, 100, ID_UNLOCK_GAME,"Unlock full version")}
        };

    private static IPurchaseManager m_purchaseManager;

    /// <summary>
    /// Creating the manager and subscribing through Initialize happen together on first access, so
    /// the handlers are attached before the first purchase goes through.
    /// </summary>
    private static IPurchaseManager PurchaseManager
    {
        get
        {
            if (m_purchaseManager == null)
            {
                m_purchaseManager = new StorePurchaseManager();
                Initialize();
            }

            return m_purchaseManager;
        }
    }

    #region method

    /// <summary>
    /// Requires m_purchaseManager to be set already; the PurchaseManager getter calls this right
    /// after creating it.
    /// </summary>
    public static void Initialize()
    {
        m_purchaseManager.onItemBuySuccess += HandleItemPurchaseSuccess;
        m_purchaseManager.onItemBuyFail += HandleItemPurchaseFail;
    }

    public static void InitPurchase(PurchaseItemType itemType)
    {
        if (onPurchaseInit == null)
        {
            return;
        }

        onPurchaseInit.Invoke(itemType);
    }

    public static void BuyItem(PurchaseItemType itemType)
    {
        // An unknown type is only logged; no fail event is raised for it.
        if (items.TryGetValue(itemType, out PurchaseItem item))
        {
            PurchaseManager.Purchase(item);
        }
        else
        {
            Debug.Log("Have no item in shop: " + itemType);
        }
    }

    public static void RestorePurchases()
    {
        PurchaseManager.RestorePurchases();
    }

    private static void HandleItemPurchaseSuccess(PurchaseItem item)
    {
        // Other item types have no effect here but are still reported as SUCCESS.
        switch (item.Type)
        {
            case PurchaseItemType.UNLOCK_GAME:
                Debug.Log("Handle UNLOCK_GAME purchase");
                MonoSingletone<FullGameLocker>.Instance.IsUnlocked = true;
                MonoSingletone<PersistanceManager>.Instance.SaveSettings();
                break;
        }

        if (onItemBuy == null)
        {
            return;
        }

        onItemBuy.Invoke(item.Type, PurchaseResult.SUCCESS);
    }

    private static void HandleItemPurchaseFail(PurchaseItem item)
    {
        Debug.Log("Handle purchase fail: " + item);

        if (onItemBuy == null)
        {
            return;
        }

        onItemBuy.Invoke(item.Type, PurchaseResult.FAIL);
    }

    #endregion

    #region getters

    /// <summary>
    /// Returns PurchaseItem.EMPTY for a null or empty id or when nothing matches; the id comparison
    /// is exact and case-sensitive.
    /// </summary>
    public static PurchaseItem GetItemById(string id)
    {
        if (!string.IsNullOrEmpty(id))
        {
            foreach (KeyValuePair<PurchaseItemType, PurchaseItem> item in items)
            {
                if (item.Value.Id.Equals(id))
                {
                    return item.Value;
                }
            }
        }
        return PurchaseItem.EMPTY;
    }
    #endregion
}
