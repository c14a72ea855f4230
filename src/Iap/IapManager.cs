using System;
using System.Collections.Generic;
using UnityEngine;
using ZalviMex.NetworkData;

namespace Iap
{
    /// <summary>
    /// The provider the Android build sells crystals through.
    /// </summary>
    public enum EAndroidIapType
    {
        Google,
        Mol,
    }

    /// <summary>
    /// The in-app purchase settings.
    /// </summary>
    public class IapSetting
    {
        public static readonly IapSetting Instance = new IapSetting();

        public EAndroidIapType AndoridIapType = EAndroidIapType.Google;
    }

    /// <summary>
    /// The in-app purchase framework (FrameworkManager.GetFramework): the agent of the platform's store, to which
    /// it forwards the store's opening and the purchases.
    /// </summary>
    public class IapManager : MonoBehaviour
    {
        public BaseIapAgent Agent { get; private set; }

        public EIapPlatform Platform { get { return Agent.Platform; } }

        void Awake()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
                Agent = new AppleIapAgent();
            else if (Application.platform == RuntimePlatform.Android)
                Agent = new GoogleIapAgent();
            else
                Agent = new DefaultIapAgent();
            Agent.Manager = this;
        }

        public void InitializePurchasing(List<ShopProduct> inProducts, Action<bool> inCallback = null)
        {
            Agent.InitializePurchasing(inProducts, inCallback);
        }

        public void BuyProduct(ShopProduct inProduct, Action<bool> inCallback)
        {
            Agent.BuyProduct(inProduct, inCallback);
        }
    }
}
