/*
 * Defines the data exchanged with the server for in-app purchases and the Unity IAP listeners that
 * drive a purchase. BaseIapAgent registers the shop products as consumables with Unity Purchasing.
 * On BuyProduct it first asks the server for an order id, then starts the store purchase with that
 * id. When the store reports a purchase, ProcessPurchase keeps it as PendingProduct and the
 * platform agent turns the store receipt into a ReceiptData, which DoIapVerify sends to the
 * server. Only after verification ends is the store purchase confirmed and PendingProduct cleared,
 * and while a product is pending new purchases are refused.
 */
using System.Collections.Generic;
using System;
using ZalviMex.NetworkData;
using Obrivel;

namespace Iap
{

//商店商品
public class ProductData
{
    //與IAP對應的商品id，讓IAP Connector可以抓取商品資訊
    public string ProductId;
}

/// <summary>
/// Fields of the receipt JSON that Unity IAP puts in Product.receipt; they are read with
/// JsonUtility, so field names must match the JSON keys exactly.
/// </summary>
public class UnityRecipt
{
     public string Store;
     public string TransactionID;
     public string Payload;
}

/// <summary>
/// Google Play payload held in UnityRecipt.Payload; json is a further JSON string that is parsed
/// into GoogleReceipt.
/// </summary>
public class GooglePayload
{
     public string json;
     public string signature;
}

/// <summary>
/// Fields of the Google purchase JSON; GoogleIapAgent reads productId, packageName and
/// purchaseToken.
/// </summary>
public class GoogleReceipt
{
     public string packageName;
     public string productId;
     public string purchaseTime;
     public string purchaseState;
     public string purchaseToken;
}

/// <summary>
/// Receipt sent to the server for verification. The Apple agent fills only receipt; the Google
/// agent fills all four fields, with receipt holding the purchase token.
/// </summary>
public class ReceiptData
{
    public string productId;
    public string packageName;
    public string signature;
    public string receipt;
}

/// <summary>
/// platform carries the integer value of EIapPlatform.
/// </summary>
public class RequestIapMenu
{
    public int platform;
}
public class ResponseIapMenu
{
    public List<ShopProduct> menu;
    public int exchange;
}
public class RequestIapVerify
{
    public int platform;
    public ReceiptData receipt_data;
}
/// <summary>
/// player_crystal replaces the local balance after verification, and old suppresses the success
/// message. Error is set by ConnectIap.RequestIapVerify after deserialization.
/// </summary>
public class ResponseIapVerify
{
    public int crystal;
    public int player_crystal;
    public bool old;
    public NetworkError Error;
}

/// <summary>
/// Has no fields, so the order-id request posts an empty object.
/// </summary>
public class RequestIapOrderId
{

}

public class ResponseIapOrderId
{
    /// <summary>
    /// Order id returned by the server; BuyProduct keeps it as LastOrderId and passes it to
    /// InitiatePurchase.
    /// </summary>
    public string id;
}

public class AppleIapAgent: BaseIapAgent
{    
    public AppleIapAgent()
    {
        Platform=EIapPlatform.Apple;
    }

    /// <summary>
    /// Sends the Payload of the Unity receipt as the receipt to verify. Both paths return Pending,
    /// so the store keeps the transaction until DoIapVerify confirms it. If parsing throws, a
    /// receipt error is shown, the callback is called and cleared, and the exception message is
    /// logged.
    /// </summary>
    public override UnityEngine.Purchasing.PurchaseProcessingResult OnAgentProcessPurchase(UnityEngine.Purchasing.PurchaseEventArgs inArgs)
    {
        try
        {
            UnityRecipt unityRecipt = UnityEngine.JsonUtility.FromJson<UnityRecipt>(inArgs.purchasedProduct.receipt);
            ReceiptData receipt = new ReceiptData();
            receipt.receipt=unityRecipt.Payload;
            Singleton<Obrivel.GoogleAnalyticsSingleton>.Instance.LogEvent
                (
                    eTrackerEvent.Iap.ToString(), 
                    Platform.ToString()+":"+eIapAction.IapBuyStoreSuccess.ToString(), 
                    LastShopProduct == null ? string.Empty : LastShopProduct.IapProductId, 
                    1
                );
            DoIapVerify(receipt);
        }
        catch (Exception ex)
        {
            UGui.MessageBox.ShowMessage(UGui.MessageBox.E_MessageBoxTitle.Notice, LocalizeManager.Instance.GetMessage("IAP_RECEIPT_ERROR"));
            Singleton<Obrivel.GoogleAnalyticsSingleton>.Instance.LogEvent
                (
                    eTrackerEvent.Iap.ToString(), 
                    Platform.ToString()+":"+eIapAction.IapBuyStoreException.ToString(), 
                    LastShopProduct == null ? string.Empty : LastShopProduct.IapProductId, 
                    1
                );
            if (PurchaseCallback != null)
            {
                PurchaseCallback(true);
            }
            PurchaseCallback = null;
            Singleton<Obrivel.GoogleAnalyticsSingleton>.Instance.LogException(ex!=null?ex.Message:"IapApple");
            return UnityEngine.Purchasing.PurchaseProcessingResult.Pending;
        }
        return UnityEngine.Purchasing.PurchaseProcessingResult.Pending;
    }
    /// <summary>
    /// Reports the verified purchase as an item and a transaction. Price and currency come from
    /// LastProduct's store metadata, falling back to 0 and "None" when no store product was found,
    /// and LastOrderId serves as the transaction id.
    /// </summary>
    protected override void LogSuccess()
    {
        ItemHitBuilder itemBuilder = new ItemHitBuilder().SetCategory("Apple IAP")
                               .SetCurrencyCode(LastProduct == null ? "None" : LastProduct.metadata.isoCurrencyCode)
                               .SetName(LastShopProduct == null ? "No Name" : LastShopProduct.LocalizeName.Msg0)
                               .SetPrice(LastProduct==null?0:(double)LastProduct.metadata.localizedPrice)
                               .SetQuantity(1)
                               .SetSKU(LastShopProduct == null ? "No Id" : LastShopProduct.IapProductId)
                               .SetTransactionID(LastOrderId);
        Singleton<Obrivel.GoogleAnalyticsSingleton>.Instance.LogItem(itemBuilder);

        TransactionHitBuilder transBuilder = new TransactionHitBuilder().SetTransactionID(LastOrderId)
                                    .SetAffiliation("Apple IAP")
                                    .SetRevenue(LastProduct==null?0:(double)LastProduct.metadata.localizedPrice)
                                    .SetTax(0.0)
                                    .SetShipping(0.0)
                                    .SetCurrencyCode(LastProduct == null ? "None" : LastProduct.metadata.isoCurrencyCode);
        Singleton<Obrivel.GoogleAnalyticsSingleton>.Instance.LogTransaction(transBuilder);

        Singleton<Obrivel.GoogleAnalyticsSingleton>.Instance.LogEvent
                (
                    eTrackerEvent.Iap.ToString(), 
                    Platform.ToString()+":"+eIapAction.IapBuyVerifySuccess.ToString(), 
                    LastShopProduct == null ? string.Empty : LastShopProduct.IapProductId, 
                    0
                );
    }
    /// <summary>
    /// Appends the verify error code to the action name, for example Apple:IapBuyVerifyFailed:2022.
    /// </summary>
    protected override void LogFailed(int inErrorCode)
    {
        Singleton<Obrivel.GoogleAnalyticsSingleton>.Instance.LogEvent
                (
                    eTrackerEvent.Iap.ToString(), 
                    Platform.ToString()+":"+eIapAction.IapBuyVerifyFailed+":"+inErrorCode, 
                    LastShopProduct == null ? string.Empty : LastShopProduct.IapProductId, 
                    0
                );
    }
}

//IAP基本類別，實作IStoreListener介面的事件
public abstract class BaseIapAgent:UnityEngine.Purchasing.IStoreListener
{
    /// <summary>
    /// A verification that fails with code 2022 is retried at most this many extra times, so a
    /// receipt gets up to three requests.
    /// </summary>
    public const int IapVerifyMaxRetryCount=2;
    /// <summary>
    /// Set by InitializePurchasing and invoked from the Unity initialize events.
    /// </summary>
    protected Action<bool> InitializeCallback;
    /// <summary>
    /// Callback of the purchase in progress; each path that ends a purchase calls it and then sets
    /// it to null.
    /// </summary>
    protected Action<bool> PurchaseCallback;
    /// <summary>
    /// Reset to 0 by BuyProduct and incremented once per retry in DoIapVerify.
    /// </summary>
    protected int IapVerifyRetryCount;

    protected BaseIapAgent()
    {
    }
    //商店控制IAP的初始化
    public UnityEngine.Purchasing.IStoreController StoreController
    {
        get;
        protected set;
    }
    //提供此平台的商店購買功能
    public UnityEngine.Purchasing.IExtensionProvider StoreExtensionProvider
    {
        get;
        protected set;
    }
    public EIapPlatform Platform
    {
        get;
        protected set;
    }

    /// <summary>
    /// Product from the latest ProcessPurchase, kept until DoIapVerify confirms it to the store.
    /// </summary>
    public UnityEngine.Purchasing.Product PendingProduct
    {
        get;
        protected set;
    }

    /// <summary>
    /// While this is true, BuyProduct refuses new purchases.
    /// </summary>
    public virtual bool IsPending
    {
        get
        {
            return PendingProduct!=null;
        }
    }

    /// <summary>
    /// Shop entry passed to the latest BuyProduct, even when it is null; used for analytics labels.
    /// </summary>
    public ShopProduct LastShopProduct
    {
        get;
        protected set;
    }

    /// <summary>
    /// Store product looked up in BuyProduct; it is null when the store does not know the id.
    /// </summary>
    public UnityEngine.Purchasing.Product LastProduct
    {
        get;
        protected set;
    }

    /// <summary>
    /// Server order id of the latest purchase; it is empty after the order-id request fails.
    /// </summary>
    public string LastOrderId
    {
        get;
        protected set;
    }

    public IapManager Manager
    {
        get;
        set;
    }
    //初始化，傳入所有商品資訊
    public virtual void InitializePurchasing(List<ShopProduct> inProductList,Action<bool> inCallback=null)
    {
        // If already initialized, reports success right away without rebuilding. Otherwise each
        // product is registered by its IapProductId as a consumable, and initialization runs
        // asynchronously, reporting through OnAgentInitialized or OnAgentInitializeFailed.
        InitializeCallback=inCallback;
        if(IsInitialized)
        {
            if(InitializeCallback!=null)
            {
                InitializeCallback(true);
            }
            InitializeCallback=null;
            return;
        }

        var builder = UnityEngine.Purchasing.ConfigurationBuilder.Instance(UnityEngine.Purchasing.StandardPurchasingModule.Instance());
        // An empty or null list still initializes Unity Purchasing, only with no products.
        if(inProductList==null || inProductList.Count==0)
        {
        }
        else
        {
            
            foreach(ShopProduct product in inProductList)
            {
                builder.AddProduct(product.IapProductId, UnityEngine.Purchasing.ProductType.Consumable);
            }
        }

        // Inits Unity Purchasing
        UnityEngine.Purchasing.UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// Both references are set by OnAgentInitialized.
    /// </summary>
    public virtual bool IsInitialized
    {
        get
        {
            // Only say we are initialized if both the Purchasing references are set.
            return StoreController != null && StoreExtensionProvider != null;
        }
    }
    //購買商品動作
    public virtual void BuyProduct(ShopProduct inProduct,Action<bool> inCallback=null)
    {       
        // The callback, product and retry count are recorded before any check, so even a rejected
        // call replaces the previous purchase state.
        PurchaseCallback=inCallback;
        LastShopProduct = inProduct;
        IapVerifyRetryCount=0;

        if(inProduct==null)
        {
            UnityEngine.Debug.Log("BaseIapAgent.BuyProduct,but ShopProduct is null");
            if(PurchaseCallback!=null)
                PurchaseCallback(false);
            PurchaseCallback=null;
            return;
        }
        if (IsInitialized)
        {
            // Only one store purchase may be awaiting verification at a time.
            if (IsPending)
            {
                UGui.MessageBox.ShowMessage(UGui.MessageBox.E_MessageBoxTitle.Notice, LocalizeManager.Instance.GetMessage("IAP_PENDING"));
                if (PurchaseCallback != null)
                {
                    PurchaseCallback(false);
                }
                PurchaseCallback = null;
                return;
            }
            // The store is searched by the shop product's IapProductId, the same id registered
            // during initialization.
            UnityEngine.Purchasing.Product product = StoreController.products.WithID(inProduct.IapProductId);
            LastProduct = product;
            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                // The order id is fetched before the store purchase starts, so it can travel with
                // the purchase and later serve as the analytics transaction id.
                ManagerConnect.Iap.RequestIapOrderId((bool inResult,ResponseIapOrderId inResponse)=>
                {

                    if(!inResult)
                    {
                         UGui.MessageBox.ShowMessage(UGui.MessageBox.E_MessageBoxTitle.Notice, LocalizeManager.Instance.GetMessage("IAP_MOL_ORDERID_FAILE"));
                         LastOrderId=string.Empty;
                         if (PurchaseCallback != null)
                          {
                               PurchaseCallback(false);
                          }
                          PurchaseCallback = null;
                          return;
                    }
                    LastOrderId=inResponse.id;
                    UnityEngine.Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // Passes the server order id as the second argument of InitiatePurchase; the
                    // store then answers through ProcessPurchase or OnPurchaseFailed.
                    StoreController.InitiatePurchase(product,inResponse.id);
                    Singleton<Obrivel.GoogleAnalyticsSingleton>.Instance.LogEvent
                        (
                            eTrackerEvent.Iap.ToString(), 
                            Platform+":"+eIapAction.IapBuy.ToString(), 
                            inProduct.IapProductId, 
                            0
                        );
                });
            }
            // Otherwise ...
            else
            {
                UnityEngine.Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                if(PurchaseCallback!=null)
                    PurchaseCallback(false);
                PurchaseCallback=null;
            }
        }
        // Otherwise ...
        else
        {
            if(PurchaseCallback!=null)
                PurchaseCallback(false);
            PurchaseCallback=null;
            // ... report the product look-up failure situation  
            UnityEngine.Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
    //購買完成後，等伺服器驗證完成，並回呼
    protected void DoIapVerify(ReceiptData inReceiptData)
    {
        // Trace with code 2022 on every reply: the count goes from 0 to 1, then from 1 to 2, with
        // a retry each time, and the third failure ends the loop. The count starts at 0 because
        // BuyProduct resets it.
        ManagerConnect.Iap.RequestIapVerify(Platform, inReceiptData, (bool inResult, ResponseIapVerify inResponse)=>
        {
            // A null response gives code 0, which skips the retry and logs a failure with code 0.
            int errorCode = inResponse != null ? inResponse.Error.Code : 0;
            if (errorCode == 2022 && IapVerifyRetryCount < IapVerifyMaxRetryCount)
            {
                IapVerifyRetryCount++;
                DoIapVerify(inReceiptData);
            }
            else
            {
                // Confirmed to the store whether verification succeeded or failed, so the
                // transaction stops being pending either way.
                StoreController.ConfirmPendingPurchase(PendingProduct);
                PendingProduct = null;
                if (inResult)
                {
                    LogSuccess();
                }
                else
                {
                    LogFailed(errorCode);
                    if (errorCode == 2022)
                    {
                        string mesg = LocalizeManager.Instance.GetMessage("IAP_RECEIPT_ERROR")+"\n";
                        mesg+="Please contact customer service\n";
                        mesg+="請聯絡客服\n";
                        mesg+=LocalizeManager.Instance.GetMessage("TermsOfServicePanel_CustomerService");
                        UGui.MessageBox.ShowMessage(UGui.MessageBox.E_MessageBoxTitle.Warning, mesg);
                    }
                }
                // The callback receives true once verification has finished, whatever its result;
                // the outcome itself is shown through the message boxes.
                if (PurchaseCallback != null)
                {
                    PurchaseCallback(true);
                }
                PurchaseCallback = null;
            }
        });
    }

    /// <summary>
    /// Empty hooks; the platform agents override them to report to analytics.
    /// </summary>
    protected virtual void LogSuccess()
    {

    }

    protected virtual void LogFailed(int inErrorCode)
    {

    }
    //還原購買
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized)
        {
            UnityEngine.Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer || 
            UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            UnityEngine.Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = StoreExtensionProvider.GetExtension<UnityEngine.Purchasing.IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                UnityEngine.Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            UnityEngine.Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + UnityEngine.Application.platform);
        }
    }

    #region IStoreListener,改成必須實作的事件方式
    /// <summary>
    /// Stores the controller and extension provider that make IsInitialized true, then reports
    /// success to InitializeCallback.
    /// </summary>
    public virtual void OnAgentInitialized(UnityEngine.Purchasing.IStoreController inController, UnityEngine.Purchasing.IExtensionProvider inExtensions)
    {
        UnityEngine.Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        StoreController = inController;
        // Store specific subsystem, for accessing device-specific store features.
        StoreExtensionProvider = inExtensions;

        if(InitializeCallback!=null)
        {
            InitializeCallback(true);
        }
    }

    public virtual void OnAgentInitializeFailed(UnityEngine.Purchasing.InitializationFailureReason inFailureReason)
    {
        UnityEngine.Debug.Log("OnInitializeFailed InitializationFailureReason:" + inFailureReason);

        if(InitializeCallback!=null)
        {
            InitializeCallback(false);
        }
    }

    public virtual void OnAgentPurchaseFailed(UnityEngine.Purchasing.Product inProduct, UnityEngine.Purchasing.PurchaseFailureReason inFailureReason)
    {
        // A store-side failure ends the purchase by passing false to the callback and clearing it.
        UnityEngine.Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",inProduct.definition.storeSpecificId,inFailureReason));
           
        Singleton<Obrivel.GoogleAnalyticsSingleton>.Instance.LogEvent
                (
                    eTrackerEvent.Iap.ToString(), 
                    Platform + ":" + eIapAction.IapBuyStoreFailed.ToString() + ":" + inFailureReason, 
                    LastShopProduct == null ? string.Empty : LastShopProduct.IapProductId, 
                    0
                );
        if(PurchaseCallback!=null)
            PurchaseCallback(false);
        PurchaseCallback=null;
    }

    /// <summary>
    /// The default returns Complete, letting the store finish the transaction at once with no
    /// server verification; the Apple and Google agents override it.
    /// </summary>
    public virtual UnityEngine.Purchasing.PurchaseProcessingResult OnAgentProcessPurchase(UnityEngine.Purchasing.PurchaseEventArgs inArgs)
    {
        return UnityEngine.Purchasing.PurchaseProcessingResult.Complete;
    }
    //Battle AD SDK 回呼
    public virtual void OnUASdkPurchaseResult(string inJsonResult)
    {
        
    }
    //實作IStoreListener interface
    public void OnInitialized(UnityEngine.Purchasing.IStoreController inController, UnityEngine.Purchasing.IExtensionProvider inExtensions)
    {
        OnAgentInitialized(inController, inExtensions);
    }
    public void OnInitializeFailed(UnityEngine.Purchasing.InitializationFailureReason inFailureReason)
    {
        OnAgentInitializeFailed(inFailureReason);
    }
    public void OnPurchaseFailed(UnityEngine.Purchasing.Product inProduct, UnityEngine.Purchasing.PurchaseFailureReason inFailureReason)
    {
        OnAgentPurchaseFailed(inProduct,inFailureReason);
    }
    /// <summary>
    /// The product is recorded before the agent runs, so DoIapVerify can later confirm it and
    /// IsPending blocks new purchases meanwhile.
    /// </summary>
    public UnityEngine.Purchasing.PurchaseProcessingResult ProcessPurchase(UnityEngine.Purchasing.PurchaseEventArgs inArgs)
    {
        PendingProduct=inArgs.purchasedProduct;
        return OnAgentProcessPurchase(inArgs);
    }
    #endregion


}

//預設的IAP類別
public class DefaultIapAgent:BaseIapAgent
{
    
    /// <summary>
    /// Platform None; it keeps the base behavior, which completes purchases without verification.
    /// </summary>
    public DefaultIapAgent()
    {
        Platform=EIapPlatform.None;
    }
}

public class GoogleIapAgent: BaseIapAgent
{
    public GoogleIapAgent()
    {
        Platform=EIapPlatform.Google;
    }

    /// <summary>
    /// Unwraps three nested JSON layers: the Unity receipt, its Payload, then the payload's json
    /// field. productId, packageName and purchaseToken come from the innermost layer and the
    /// signature from the middle one. Any parse failure falls through to the catch.
    /// </summary>
    public override UnityEngine.Purchasing.PurchaseProcessingResult OnAgentProcessPurchase(UnityEngine.Purchasing.PurchaseEventArgs inArgs)
    {
        try
        {
            Singleton<Obrivel.GoogleAnalyticsSingleton>.Instance.LogEvent
                (
                    eTrackerEvent.Iap.ToString(), 
                    Platform.ToString()+":"+eIapAction.IapBuyStoreSuccess.ToString(), 
                    LastShopProduct == null ? string.Empty : LastShopProduct.IapProductId, 
                    1
                );
            UnityRecipt unityRecipt = UnityEngine.JsonUtility.FromJson<UnityRecipt>(inArgs.purchasedProduct.receipt);
            GooglePayload googlePayload = UnityEngine.JsonUtility.FromJson<GooglePayload>(unityRecipt.Payload);
            GoogleReceipt googleReceipt = UnityEngine.JsonUtility.FromJson<GoogleReceipt>(googlePayload.json);
            ReceiptData receipt = new ReceiptData();
            receipt.productId=googleReceipt.productId;
            receipt.packageName=googleReceipt.packageName;
            receipt.signature=googlePayload.signature;
            receipt.receipt=googleReceipt.purchaseToken;
            DoIapVerify(receipt);
        }
        catch (Exception ex)
        {
            UGui.MessageBox.ShowMessage(UGui.MessageBox.E_MessageBoxTitle.Notice, LocalizeManager.Instance.GetMessage("IAP_RECEIPT_ERROR"));
            Singleton<Obrivel.GoogleAnalyticsSingleton>.Instance.LogEvent
                (
                    eTrackerEvent.Iap.ToString(), 
                    Platform.ToString()+":"+eIapAction.IapBuyStoreException.ToString(), 
                    LastShopProduct == null ? string.Empty : LastShopProduct.IapProductId, 
                    1
                );
            if (PurchaseCallback != null)
            {
                PurchaseCallback(true);
            }
            PurchaseCallback = null;
            Singleton<Obrivel.GoogleAnalyticsSingleton>.Instance.LogException(ex!=null?ex.Message:"IapGoogle");
            return UnityEngine.Purchasing.PurchaseProcessingResult.Pending;
        }
        return UnityEngine.Purchasing.PurchaseProcessingResult.Pending;
    }
    /// <summary>
    /// Same reporting as the Apple agent, labeled Google IAB.
    /// </summary>
    protected override void LogSuccess()
    {
        ItemHitBuilder itemBuilder = new ItemHitBuilder().SetCategory("Google IAB")
                               .SetCurrencyCode(LastProduct == null ? "None" : LastProduct.metadata.isoCurrencyCode)
                               .SetName(LastShopProduct == null ? "No Name" : LastShopProduct.LocalizeName.Msg0)
                               .SetPrice(LastProduct==null?0:(double)LastProduct.metadata.localizedPrice)
                               .SetQuantity(1)
                               .SetSKU(LastShopProduct == null ? "No Id" : LastShopProduct.IapProductId)
                               .SetTransactionID(LastOrderId);
        Singleton<Obrivel.GoogleAnalyticsSingleton>.Instance.LogItem(itemBuilder);

        TransactionHitBuilder transBuilder = new TransactionHitBuilder().SetTransactionID(LastOrderId)
                                    .SetAffiliation("Google IAB")
                                    .SetRevenue(LastProduct==null?0:(double)LastProduct.metadata.localizedPrice)
                                    .SetTax(0.0)
                                    .SetShipping(0.0)
                                    .SetCurrencyCode(LastProduct == null ? "None" : LastProduct.metadata.isoCurrencyCode);
        Singleton<Obrivel.GoogleAnalyticsSingleton>.Instance.LogTransaction(transBuilder);

        Singleton<Obrivel.GoogleAnalyticsSingleton>.Instance.LogEvent
                (
                    eTrackerEvent.Iap.ToString(), 
                    Platform.ToString()+":"+eIapAction.IapBuyVerifySuccess.ToString(), 
                    LastShopProduct == null ? string.Empty : LastShopProduct.IapProductId, 
                    0
                );
    }
    protected override void LogFailed(int inErrorCode)
    {
        Singleton<Obrivel.GoogleAnalyticsSingleton>.Instance.LogEvent
                (
                    eTrackerEvent.Iap.ToString(), 
                    Platform.ToString()+":"+eIapAction.IapBuyVerifyFailed+":"+inErrorCode, 
                    LastShopProduct == null ? string.Empty : LastShopProduct.IapProductId, 
                    0
                );
    }
}
}
