// Stand-in for the store billing (the platform's in-app purchase service) behind
// UnityPlugin.BillingManager: it initialises at once, sells nothing and answers every purchase
// unpaid. It holds a purchase only when a test records one with RecordPurchaseForTest.
using System;
using System.Collections.Generic;

namespace UnityPlugin
{
	public partial class BillingManager
	{
		/// <summary>
		/// Purchases the store holds as paid and not consumed; only a test puts any here.
		/// </summary>
		private static List<Purchased> storePurchases = new List<Purchased>();

		/// <summary>
		/// For tests only: the store then holds this purchase, and QueryPurchases lists it.
		/// </summary>
		public static void RecordPurchaseForTest(string productID, string identifier, string payload)
		{
			storePurchases.Add(new Purchased(productID, identifier, payload));
		}

		private class StoreBilling : Billing
		{
			public override int ProductsCount { get { return 0; } }
			public override int PurchaseCount { get { return storePurchases.Count; } }

			public override void Init(Action callback, string key = null, bool withPurchase = false)
			{
				this.callback = callback;
				initState = INIT_STATE.Initialized;
				Callback();
			}

			/// <summary>
			/// Hands each purchase the store holds to BillingManager as not yet consumed.
			/// </summary>
			public override void QueryPurchases(Action callback)
			{
				this.callback = callback;
				foreach (Purchased purchased in storePurchases) {
					Instance.PurchaseSuccess(purchased);
				}
				Callback();
			}

			public override void RequestProductsDetail(List<string> productIDs, Action callback)
			{
				this.callback = callback;
				Callback();
			}

			public override Product GetProduct(int index)
			{
				return null;
			}

			/// <summary>
			/// No payment can be made here, so every purchase fails.
			/// </summary>
			public override void Purchase(string productID, Action<bool, string> callback)
			{
				resultCallback = callback;
				ResultCallback(false, "unpaid");
			}

			/// <summary>
			/// Consumes a held purchase by its identifier; an unknown one fails.
			/// </summary>
			public override void Consume(string identifier, Action<bool, string> callback)
			{
				resultCallback = callback;
				int index = storePurchases.FindIndex(purchased => purchased.identifier == identifier);
				if (index == -1) {
					ResultCallback(false, null);
					return;
				}
				storePurchases.RemoveAt(index);
				ResultCallback(true, identifier);
			}
		}
	}
}
