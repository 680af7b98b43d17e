/*
 * Shop buttons pass each diamond pack to the matching Purchaser.Instance method. PurchaseComplete
 * and purchaseFailed write the result to failedText.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;

public class PurchaseManagerShop : MonoBehaviour
{
    public Text failedText;
    //BuyDiamonds
    public void buy20diamonds()
    {
        Purchaser.Instance.Buy20D();
    }
    public void buy50diamonds()
    {
        Purchaser.Instance.Buy50D();
    }
    public void buy200diamonds()
    {
        Purchaser.Instance.Buy200D();
    }
    public void buy500diamonds()
    {
        Purchaser.Instance.Buy500D();
    }
    public void buy1000diamonds()
    {
        Purchaser.Instance.Buy1000D();
    }
    public void buy5000diamonds()
    {
        Purchaser.Instance.Buy5000D();
    }
    /// <summary>
    /// Both status methods overwrite the same label, so it shows the most recently reported
    /// outcome.
    /// </summary>
    public void PurchaseComplete()
    {
        failedText.text = "Purchase Completed";
    }
    public void purchaseFailed()
    {
        failedText.text = "Purchase failed, Try again.";
    }
}
