using System;

/// <summary>
/// One purchase for the server, queued by Monitor and kept in its JSON archive file while offline.
/// </summary>
public class PurchaseData
{
    public string deviceIdentifier;
    public DateTime dateTime;
    public string itemLocation;
    public string itemName;
    public bool isVirtual;
    public float price;
    public string currencyType;
}
