using UnityEngine;
using UnityEngine.Purchasing;
namespace CompleteProject
{
    public class Purchaser : MonoBehaviour
    {
        private const string Product_NoADS = "noads";
        public void BuyNonConsumable() { Store.Purchase(Product_NoADS, Owned); }
        public void RestorePurchases() { Store.Restore(Owned); }
        private void Owned(string Product) { if (Product == Product_NoADS) { PlayerPrefs.SetInt("NoADS", 1); } }
    }
}
