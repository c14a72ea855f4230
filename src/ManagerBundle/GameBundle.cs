using System;
using UnityEngine;
using UnityEngine.UI;

namespace ManagerBundle
{
    /// <summary>
    /// The art bundles: a sprite is loaded by its id from the bundle of its kind (Resources/Bundles/Kind/Id).
    /// </summary>
    public static class GameBundle
    {
        public static void GetSpriteAsync(string inId, E_BundleKind inKind, Image inTarget, bool inNativeSize = false)
        {
            GetSpriteAsync(inId, inKind, sprite =>
            {
                if (inTarget == null)
                    return;
                inTarget.sprite = sprite;
                if (inNativeSize)
                    inTarget.SetNativeSize();
            });
        }

        public static void GetSpriteAsync(string inId, E_BundleKind inKind, Action<Sprite> inCallback)
        {
            ResourceRequest request = Resources.LoadAsync<Sprite>("Bundles/" + inKind + "/" + inId);
            request.completed += operation => inCallback(request.asset as Sprite);
        }
    }
}

/// <summary>
/// The art bundles.
/// </summary>
public enum E_BundleKind
{
    Banner,
    Characters,
    ArtNickName,
    Chapters,
    Equips,
    ShopItems,
    Icon_Characters,
    Icon_Equips,
    Icon_Items,
    Icon_Materials,
    Icon_ShopItem,
    Icon_Tickets,
    Icon_Others,
}
