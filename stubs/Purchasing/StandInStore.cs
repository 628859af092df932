// Stand-in for Unity IAP's store: a billing service can't be had here, so this store sells nothing.
// Every purchase is declined (unpaid) unless a test's own call sets "paying".
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        // Set only by a test's own call: purchases are paid.
        public static bool paying;
        // Set only by a test's own call: the store does not start.
        public static bool unavailable;

        readonly IStoreListener listener;
        readonly List<Product> paid = new List<Product>();

        internal StandInStore(IStoreListener listener, ConfigurationBuilder builder)
        {
            this.listener = listener;
            products = new ProductCollection();
            foreach (ProductDefinition definition in builder.products)
            {
                products.all.Add(new Product { definition = definition, availableToPurchase = true });
            }
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(Product product)
        {
            if (!paying)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            paid.Add(product);
            listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
        }

        public T GetExtension<T>()
        {
            return (T)(object)this;
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            callback(true);
            foreach (Product product in paid)
            {
                listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            }
        }
    }
}
