// Stand-in for Google Analytics for Unity (GAv4, global namespace): the hit builders and the tracker,
// which records each hit as text in GoogleAnalyticsV4.Hits (cleared with each new scene) and sends nothing.
using System.Collections.Generic;
using UnityEngine;

public class ItemHitBuilder
{
    private string transactionId, name, sku, category, currencyCode;
    private double price;
    private long quantity;

    public ItemHitBuilder SetTransactionID(string transactionID) { transactionId = transactionID; return this; }
    public ItemHitBuilder SetName(string name) { this.name = name; return this; }
    public ItemHitBuilder SetSKU(string sku) { this.sku = sku; return this; }
    public ItemHitBuilder SetPrice(double price) { this.price = price; return this; }
    public ItemHitBuilder SetCategory(string category) { this.category = category; return this; }
    public ItemHitBuilder SetQuantity(long quantity) { this.quantity = quantity; return this; }
    public ItemHitBuilder SetCurrencyCode(string currencyCode) { this.currencyCode = currencyCode; return this; }

    public override string ToString()
    {
        return string.Format("item {0} {1} {2} {3} {4} {5}x{6}", transactionId, category, sku, name, currencyCode, price, quantity);
    }
}

public class TransactionHitBuilder
{
    private string transactionId, affiliation, currencyCode;
    private double revenue, tax, shipping;

    public TransactionHitBuilder SetTransactionID(string transactionID) { transactionId = transactionID; return this; }
    public TransactionHitBuilder SetAffiliation(string affiliation) { this.affiliation = affiliation; return this; }
    public TransactionHitBuilder SetRevenue(double revenue) { this.revenue = revenue; return this; }
    public TransactionHitBuilder SetTax(double tax) { this.tax = tax; return this; }
    public TransactionHitBuilder SetShipping(double shipping) { this.shipping = shipping; return this; }
    public TransactionHitBuilder SetCurrencyCode(string currencyCode) { this.currencyCode = currencyCode; return this; }

    public override string ToString()
    {
        return string.Format("transaction {0} {1} {2} {3} tax {4} shipping {5}", transactionId, affiliation, currencyCode, revenue, tax, shipping);
    }
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
    /// <summary>
    /// Each hit is one line of text, for example LogEvent("Shop", "Buy", "Gem", 3) adds "event Shop
    /// Buy Gem 3". The real GoogleAnalyticsV4 has no such list and sends its hits to the Google
    /// Analytics service.
    /// </summary>
    public static readonly List<string> Hits = new List<string>();

    static GoogleAnalyticsV4() { EngineLoop.OnReset += Hits.Clear; }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Hits.Add(string.Format("event {0} {1} {2} {3}", eventCategory, eventAction, eventLabel, value));
    }

    public void LogException(string exceptionDescription, bool isFatal) { Hits.Add("exception " + exceptionDescription + (isFatal ? " fatal" : "")); }
    public void LogItem(ItemHitBuilder builder) { Hits.Add(builder.ToString()); }
    public void LogTransaction(TransactionHitBuilder builder) { Hits.Add(builder.ToString()); }
}
