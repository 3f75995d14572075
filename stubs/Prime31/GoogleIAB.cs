// Stand-in for the Prime31 Google IAB plugin: billing answers unpaid. purchaseProduct raises
// purchaseFailedEvent on the next frame; purchaseSucceededEvent is raised only by a test's own call to
// GoogleIABManager.RaisePurchaseSucceeded. The public key and the purchase requests are kept for tests.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class GoogleIAB
	{
		public static string PublicKey;
		public static readonly List<string> PurchaseRequests = new List<string>();

		public static void init(string publicKey)
		{
			PublicKey = publicKey;
		}

		public static void queryInventory(string[] skus)
		{
		}

		public static void purchaseProduct(string sku)
		{
			PurchaseRequests.Add(sku);
			Debug.Log("GoogleIAB: purchase of " + sku + " refused: billing unavailable");
			Engine.NextFrame(() => GoogleIABManager.RaisePurchaseFailed("billing unavailable", 3));
		}

		public static void consumeProduct(string sku)
		{
		}
	}

	public static class GoogleIABManager
	{
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;

		/// <summary>For tests only: nothing in the stand-in or the game calls this.</summary>
		public static void RaisePurchaseSucceeded(GooglePurchase purchase)
		{
			if (purchaseSucceededEvent != null)
				purchaseSucceededEvent(purchase);
		}

		public static void RaisePurchaseFailed(string error, int response)
		{
			if (purchaseFailedEvent != null)
				purchaseFailedEvent(error, response);
		}
	}

	public class GooglePurchase
	{
		public string productId;
		public string originalJson;
		public string signature;
	}
}
