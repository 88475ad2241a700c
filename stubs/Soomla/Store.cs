// Stand-in for the Soomla store (billing): not rebuilt. Balances start at 0 and nothing can be bought here;
// only a caller's own GiveItem fills a balance.
using System;
using System.Collections.Generic;

namespace Soomla
{
	public interface IStoreAssets { }

	public static class StoreController
	{
		public static IStoreAssets Assets;
		public static void Initialize(IStoreAssets storeAssets) { Assets = storeAssets; }
	}

	public static class StorefrontController
	{
		public static bool IsOpen;
		public static void OpenStore() { IsOpen = true; }
	}

	public static class StoreInventory
	{
		static Dictionary<string, int> balances = new Dictionary<string, int>();
		public static int GetItemBalance(string itemId) { int b; return balances.TryGetValue(itemId, out b) ? b : 0; }
		public static void GiveItem(string itemId, int amount) { balances[itemId] = GetItemBalance(itemId) + amount; }
		public static void TakeItem(string itemId, int amount) { balances[itemId] = Math.Max(0, GetItemBalance(itemId) - amount); }
		internal static void Clear() { balances.Clear(); StorefrontController.IsOpen = false; StoreController.Assets = null; }
	}
}

namespace Soomla.Example
{
	// The store's local item info: nothing to load in the stand-in.
	public static class ExampleLocalStoreInfo
	{
		public static void Init() { }
	}

	// Listens to the store's events; the stand-in raises none.
	public class ExampleEventHandler { }
}
