// Stand-in for the device's app store behind Unity IAP: it answers unpaid (PaymentDeclined) unless a test
// sets FakeStore.Paid; a paid purchase is given a receipt in Unity's form, whose Payload is the store's own
// (Google Play: {json, signature} with a purchaseToken; Apple: a base64 receipt), and the store remembers
// what it issued so the server stand-in can refuse a receipt it did not (FakeStore.Issued).
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public sealed class FakeStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        /// <summary>Whether the player pays. Only tests set it; a new scene sets it back to unpaid.</summary>
        public static bool Paid;
        private static readonly HashSet<string> issued = new HashSet<string>();
        private static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        /// <summary>Purchases given to the game and not yet confirmed.</summary>
        public static readonly List<Product> Pending = new List<Product>();

        static FakeStore() { EngineLoop.OnReset += () => { Paid = false; issued.Clear(); Pending.Clear(); }; }

        /// <summary>Whether the store issued this receipt: the whole Unity receipt, its Payload or its purchase token.</summary>
        public static bool Issued(string receipt) { return receipt != null && issued.Contains(receipt); }

        private readonly IStoreListener listener;
        internal readonly ProductCollection products = new ProductCollection();
        ProductCollection IStoreController.products { get { return products; } }

        internal FakeStore(IStoreListener listener) { this.listener = listener; }

        public void InitiatePurchase(Product product, string payload)
        {
            if (product == null || !product.availableToPurchase || products.WithID(product.definition.id) != product)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                return;
            }
            if (!Paid)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            string id = Guid.NewGuid().ToString("N"), store, storePayload;
            string purchase = JsonSerializer.Serialize(new Dictionary<string, object>
            {
                { "orderId", "GPA." + id }, { "packageName", Application.identifier }, { "productId", product.definition.storeSpecificId },
                { "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() }, { "purchaseState", 0 }, { "developerPayload", payload }, { "purchaseToken", id }
            }, json);
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
            {
                store = "AppleAppStore";
                storePayload = Convert.ToBase64String(Encoding.UTF8.GetBytes(purchase));
            }
            else
            {
                store = "GooglePlay";
                storePayload = JsonSerializer.Serialize(new Dictionary<string, string> { { "json", purchase }, { "signature", "" } }, json);
            }
            product.transactionID = id;
            product.receipt = JsonSerializer.Serialize(new Dictionary<string, string> { { "Store", store }, { "TransactionID", id }, { "Payload", storePayload } }, json);
            issued.Add(product.receipt);
            issued.Add(storePayload);
            issued.Add(id);
            Pending.Add(product);
            if (listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Complete) Pending.Remove(product);
        }

        public void ConfirmPendingPurchase(Product product) { Pending.Remove(product); }

        public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default(T); }

        /// <summary>Only consumables are sold, and the store restores none of those.</summary>
        public void RestoreTransactions(Action<bool> callback) { callback(true); }
    }
}
