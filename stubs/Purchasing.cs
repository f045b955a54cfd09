// Stand-in for the engine's in-app purchasing (UnityEngine.Purchasing): an IAP button's purchase
// always answers unpaid through its failure callback. Only a test's own call to
// Store.PayNextPurchase makes the next purchase pay; no Host action or setting does.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public class ProductDefinition
    {
        public string id { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
    }

    /// <summary>The store's purchase button: its product and what it calls on success and on failure.</summary>
    public class IAPButton : MonoBehaviour
    {
        public string productId;
        public readonly List<Action<Product>> onPurchaseComplete = new List<Action<Product>>();
        public readonly List<Action<Product, PurchaseFailureReason>> onPurchaseFailed = new List<Action<Product, PurchaseFailureReason>>();
    }

    public static class Store
    {
        internal static bool payNext;

        /// <summary>For tests only: the next purchase pays.</summary>
        public static void PayNextPurchase() { payNext = true; }

        public static void Purchase(IAPButton button)
        {
            var product = new Product { definition = new ProductDefinition { id = button.productId } };
            bool paid = payNext;
            payNext = false;
            Engine.Print("store: " + button.productId + (paid ? " paid" : " not paid"));
            if (paid) foreach (var call in button.onPurchaseComplete) call(product);
            else foreach (var call in button.onPurchaseFailed) call(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
