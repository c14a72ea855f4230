/*
 * Fills a container with one ShopGoodIcon per good in a product, passing each good to its icon and
 * renaming each icon by its position.
 */
using Config;
using GameFramework;
using ZalviMex.NetworkData;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UGui
{
	public class ShopGoodIconList : MonoBehaviour
	{
		#region Fields

		public ShopGoodIcon IconPrefab;
		public GameObject Container;

		string _prefabName = string.Empty;

		#endregion Fields

		#region Properties

		public List<ShopGoodIcon> Icons { get; protected set; }
		public ShopProduct Data { get; protected set; }

		#endregion Properties

		#region Unity Lifecycle

		#endregion Unity Lifecycle

		public void Refresh(ShopProduct inProduct)
		{
			// The prefab name is read once, on the first Refresh, and reused on every later call.
			if (string.IsNullOrEmpty(_prefabName)) _prefabName = IconPrefab.name;
			Data = inProduct;
			// The icons are fetched using the prefab and the goods count. The loop below indexes
			// Icons up to that count, so the list must hold at least that many.
			Icons = Container.GetComponentsInChildren<ShopGoodIcon>(IconPrefab, Data.Goods.Count);
			for (int i = 0; i < Data.Goods.Count; i++)
			{
				var icon = Icons[i];
				var goods = Data.Goods[i];
				icon.Refresh(goods);
				// Each icon is renamed to the prefab name followed by "_" and its index; the third
				// icon ends in "_2".
				icon.name = _prefabName + "_" + i;
			}
		}
	}
}
