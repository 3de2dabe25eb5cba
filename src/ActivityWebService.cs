using System.Diagnostics;
using System.Web.Services;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System;
using System.Xml.Serialization;


/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1040.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="ActivityWebServiceSoap", Namespace="http://activity.example/")]
public class ActivityWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    private System.Threading.SendOrPostCallback GetServerTimeOperationCompleted;
    
    private System.Threading.SendOrPostCallback RegisterDeviceOperationCompleted;
    
    private System.Threading.SendOrPostCallback DeRegisterDeviceOperationCompleted;
    
    private System.Threading.SendOrPostCallback RegisterPurchaseOperationCompleted;
    
    private System.Threading.SendOrPostCallback RegisterGamePlayOperationCompleted;
    
    /// <remarks/>
    public ActivityWebService() {
        this.Url = System.Environment.GetEnvironmentVariable("ACTIVITY_SERVICE_URL") ?? "http://stats.activity.example/ActivityWebService.asmx";
    }
    
    /// <remarks/>
    public event GetServerTimeCompletedEventHandler GetServerTimeCompleted;
    
    /// <remarks/>
    public event RegisterDeviceCompletedEventHandler RegisterDeviceCompleted;
    
    /// <remarks/>
    public event DeRegisterDeviceCompletedEventHandler DeRegisterDeviceCompleted;
    
    /// <remarks/>
    public event RegisterPurchaseCompletedEventHandler RegisterPurchaseCompleted;
    
    /// <remarks/>
    public event RegisterGamePlayCompletedEventHandler RegisterGamePlayCompleted;
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://activity.example/GetServerTime", RequestNamespace="http://activity.example/", ResponseNamespace="http://activity.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public string GetServerTime() {
        object[] results = this.Invoke("GetServerTime", new object[0]);
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginGetServerTime(System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("GetServerTime", new object[0], callback, asyncState);
    }
    
    /// <remarks/>
    public string EndGetServerTime(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }
    
    /// <remarks/>
    public void GetServerTimeAsync() {
        this.GetServerTimeAsync(null);
    }
    
    /// <remarks/>
    public void GetServerTimeAsync(object userState) {
        if ((this.GetServerTimeOperationCompleted == null)) {
            this.GetServerTimeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetServerTimeOperationCompleted);
        }
        this.InvokeAsync("GetServerTime", new object[0], this.GetServerTimeOperationCompleted, userState);
    }
    
    private void OnGetServerTimeOperationCompleted(object arg) {
        if ((this.GetServerTimeCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.GetServerTimeCompleted(this, new GetServerTimeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://activity.example/RegisterDevice", RequestNamespace="http://activity.example/", ResponseNamespace="http://activity.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public bool RegisterDevice(string DeviceUID, System.DateTime DeviceTime, string DeviceModel, string DeviceType, string GPUName, string GPUType, string GPUVendor, string GPUVersion, int GPUMem, string DeviceOS, string CPUType, int CPUCount, int DeviceMem, string country) {
        object[] results = this.Invoke("RegisterDevice", new object[] {
                    DeviceUID,
                    DeviceTime,
                    DeviceModel,
                    DeviceType,
                    GPUName,
                    GPUType,
                    GPUVendor,
                    GPUVersion,
                    GPUMem,
                    DeviceOS,
                    CPUType,
                    CPUCount,
                    DeviceMem,
                    country});
        return ((bool)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginRegisterDevice(string DeviceUID, System.DateTime DeviceTime, string DeviceModel, string DeviceType, string GPUName, string GPUType, string GPUVendor, string GPUVersion, int GPUMem, string DeviceOS, string CPUType, int CPUCount, int DeviceMem, string country, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("RegisterDevice", new object[] {
                    DeviceUID,
                    DeviceTime,
                    DeviceModel,
                    DeviceType,
                    GPUName,
                    GPUType,
                    GPUVendor,
                    GPUVersion,
                    GPUMem,
                    DeviceOS,
                    CPUType,
                    CPUCount,
                    DeviceMem,
                    country}, callback, asyncState);
    }
    
    /// <remarks/>
    public bool EndRegisterDevice(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((bool)(results[0]));
    }
    
    /// <remarks/>
    public void RegisterDeviceAsync(string DeviceUID, System.DateTime DeviceTime, string DeviceModel, string DeviceType, string GPUName, string GPUType, string GPUVendor, string GPUVersion, int GPUMem, string DeviceOS, string CPUType, int CPUCount, int DeviceMem, string country) {
        this.RegisterDeviceAsync(DeviceUID, DeviceTime, DeviceModel, DeviceType, GPUName, GPUType, GPUVendor, GPUVersion, GPUMem, DeviceOS, CPUType, CPUCount, DeviceMem, country, null);
    }
    
    /// <remarks/>
    public void RegisterDeviceAsync(string DeviceUID, System.DateTime DeviceTime, string DeviceModel, string DeviceType, string GPUName, string GPUType, string GPUVendor, string GPUVersion, int GPUMem, string DeviceOS, string CPUType, int CPUCount, int DeviceMem, string country, object userState) {
        if ((this.RegisterDeviceOperationCompleted == null)) {
            this.RegisterDeviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRegisterDeviceOperationCompleted);
        }
        this.InvokeAsync("RegisterDevice", new object[] {
                    DeviceUID,
                    DeviceTime,
                    DeviceModel,
                    DeviceType,
                    GPUName,
                    GPUType,
                    GPUVendor,
                    GPUVersion,
                    GPUMem,
                    DeviceOS,
                    CPUType,
                    CPUCount,
                    DeviceMem,
                    country}, this.RegisterDeviceOperationCompleted, userState);
    }
    
    private void OnRegisterDeviceOperationCompleted(object arg) {
        if ((this.RegisterDeviceCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.RegisterDeviceCompleted(this, new RegisterDeviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://activity.example/DeRegisterDevice", RequestNamespace="http://activity.example/", ResponseNamespace="http://activity.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public bool DeRegisterDevice(string DeviceUID, System.DateTime DeviceTime) {
        object[] results = this.Invoke("DeRegisterDevice", new object[] {
                    DeviceUID,
                    DeviceTime});
        return ((bool)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginDeRegisterDevice(string DeviceUID, System.DateTime DeviceTime, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("DeRegisterDevice", new object[] {
                    DeviceUID,
                    DeviceTime}, callback, asyncState);
    }
    
    /// <remarks/>
    public bool EndDeRegisterDevice(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((bool)(results[0]));
    }
    
    /// <remarks/>
    public void DeRegisterDeviceAsync(string DeviceUID, System.DateTime DeviceTime) {
        this.DeRegisterDeviceAsync(DeviceUID, DeviceTime, null);
    }
    
    /// <remarks/>
    public void DeRegisterDeviceAsync(string DeviceUID, System.DateTime DeviceTime, object userState) {
        if ((this.DeRegisterDeviceOperationCompleted == null)) {
            this.DeRegisterDeviceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDeRegisterDeviceOperationCompleted);
        }
        this.InvokeAsync("DeRegisterDevice", new object[] {
                    DeviceUID,
                    DeviceTime}, this.DeRegisterDeviceOperationCompleted, userState);
    }
    
    private void OnDeRegisterDeviceOperationCompleted(object arg) {
        if ((this.DeRegisterDeviceCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.DeRegisterDeviceCompleted(this, new DeRegisterDeviceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://activity.example/RegisterPurchase", RequestNamespace="http://activity.example/", ResponseNamespace="http://activity.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public bool RegisterPurchase(string DeviceUID, System.DateTime DeviceTime, string ItemLocation, string Item, bool isVirtualItem, float Value, string Unit) {
        object[] results = this.Invoke("RegisterPurchase", new object[] {
                    DeviceUID,
                    DeviceTime,
                    ItemLocation,
                    Item,
                    isVirtualItem,
                    Value,
                    Unit});
        return ((bool)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginRegisterPurchase(string DeviceUID, System.DateTime DeviceTime, string ItemLocation, string Item, bool isVirtualItem, float Value, string Unit, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("RegisterPurchase", new object[] {
                    DeviceUID,
                    DeviceTime,
                    ItemLocation,
                    Item,
                    isVirtualItem,
                    Value,
                    Unit}, callback, asyncState);
    }
    
    /// <remarks/>
    public bool EndRegisterPurchase(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((bool)(results[0]));
    }
    
    /// <remarks/>
    public void RegisterPurchaseAsync(string DeviceUID, System.DateTime DeviceTime, string ItemLocation, string Item, bool isVirtualItem, float Value, string Unit) {
        this.RegisterPurchaseAsync(DeviceUID, DeviceTime, ItemLocation, Item, isVirtualItem, Value, Unit, null);
    }
    
    /// <remarks/>
    public void RegisterPurchaseAsync(string DeviceUID, System.DateTime DeviceTime, string ItemLocation, string Item, bool isVirtualItem, float Value, string Unit, object userState) {
        if ((this.RegisterPurchaseOperationCompleted == null)) {
            this.RegisterPurchaseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRegisterPurchaseOperationCompleted);
        }
        this.InvokeAsync("RegisterPurchase", new object[] {
                    DeviceUID,
                    DeviceTime,
                    ItemLocation,
                    Item,
                    isVirtualItem,
                    Value,
                    Unit}, this.RegisterPurchaseOperationCompleted, userState);
    }
    
    private void OnRegisterPurchaseOperationCompleted(object arg) {
        if ((this.RegisterPurchaseCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.RegisterPurchaseCompleted(this, new RegisterPurchaseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://activity.example/RegisterGamePlay", RequestNamespace="http://activity.example/", ResponseNamespace="http://activity.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public bool RegisterGamePlay(string DeviceUID, System.DateTime GameStartTime, int GameStartEnergy, int GameLength, int CashEarned, int CashTotal, string PrimWeapon, string SecWeapon, int BulletsShotPri, int BulletsHitPri, int BulletsShotSec, int BulletsHitSec, int KillEasy, int KillMid, int KillHard, bool KillDan, int Beacons, int Crates, int PowerZeus, int PowerSmush, int PowerSlow, int SpawnEasy, int SpawnMid, int SpawnHard, int playerLevel, int barrels, int headShots) {
        object[] results = this.Invoke("RegisterGamePlay", new object[] {
                    DeviceUID,
                    GameStartTime,
                    GameStartEnergy,
                    GameLength,
                    CashEarned,
                    CashTotal,
                    PrimWeapon,
                    SecWeapon,
                    BulletsShotPri,
                    BulletsHitPri,
                    BulletsShotSec,
                    BulletsHitSec,
                    KillEasy,
                    KillMid,
                    KillHard,
                    KillDan,
                    Beacons,
                    Crates,
                    PowerZeus,
                    PowerSmush,
                    PowerSlow,
                    SpawnEasy,
                    SpawnMid,
                    SpawnHard,
                    playerLevel,
                    barrels,
                    headShots});
        return ((bool)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginRegisterGamePlay(string DeviceUID, System.DateTime GameStartTime, int GameStartEnergy, int GameLength, int CashEarned, int CashTotal, string PrimWeapon, string SecWeapon, int BulletsShotPri, int BulletsHitPri, int BulletsShotSec, int BulletsHitSec, int KillEasy, int KillMid, int KillHard, bool KillDan, int Beacons, int Crates, int PowerZeus, int PowerSmush, int PowerSlow, int SpawnEasy, int SpawnMid, int SpawnHard, int playerLevel, int barrels, int headShots, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("RegisterGamePlay", new object[] {
                    DeviceUID,
                    GameStartTime,
                    GameStartEnergy,
                    GameLength,
                    CashEarned,
                    CashTotal,
                    PrimWeapon,
                    SecWeapon,
                    BulletsShotPri,
                    BulletsHitPri,
                    BulletsShotSec,
                    BulletsHitSec,
                    KillEasy,
                    KillMid,
                    KillHard,
                    KillDan,
                    Beacons,
                    Crates,
                    PowerZeus,
                    PowerSmush,
                    PowerSlow,
                    SpawnEasy,
                    SpawnMid,
                    SpawnHard,
                    playerLevel,
                    barrels,
                    headShots}, callback, asyncState);
    }
    
    /// <remarks/>
    public bool EndRegisterGamePlay(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((bool)(results[0]));
    }
    
    /// <remarks/>
    public void RegisterGamePlayAsync(string DeviceUID, System.DateTime GameStartTime, int GameStartEnergy, int GameLength, int CashEarned, int CashTotal, string PrimWeapon, string SecWeapon, int BulletsShotPri, int BulletsHitPri, int BulletsShotSec, int BulletsHitSec, int KillEasy, int KillMid, int KillHard, bool KillDan, int Beacons, int Crates, int PowerZeus, int PowerSmush, int PowerSlow, int SpawnEasy, int SpawnMid, int SpawnHard, int playerLevel, int barrels, int headShots) {
        this.RegisterGamePlayAsync(DeviceUID, GameStartTime, GameStartEnergy, GameLength, CashEarned, CashTotal, PrimWeapon, SecWeapon, BulletsShotPri, BulletsHitPri, BulletsShotSec, BulletsHitSec, KillEasy, KillMid, KillHard, KillDan, Beacons, Crates, PowerZeus, PowerSmush, PowerSlow, SpawnEasy, SpawnMid, SpawnHard, playerLevel, barrels, headShots, null);
    }
    
    /// <remarks/>
    public void RegisterGamePlayAsync(string DeviceUID, System.DateTime GameStartTime, int GameStartEnergy, int GameLength, int CashEarned, int CashTotal, string PrimWeapon, string SecWeapon, int BulletsShotPri, int BulletsHitPri, int BulletsShotSec, int BulletsHitSec, int KillEasy, int KillMid, int KillHard, bool KillDan, int Beacons, int Crates, int PowerZeus, int PowerSmush, int PowerSlow, int SpawnEasy, int SpawnMid, int SpawnHard, int playerLevel, int barrels, int headShots, object userState) {
        if ((this.RegisterGamePlayOperationCompleted == null)) {
            this.RegisterGamePlayOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRegisterGamePlayOperationCompleted);
        }
        this.InvokeAsync("RegisterGamePlay", new object[] {
                    DeviceUID,
                    GameStartTime,
                    GameStartEnergy,
                    GameLength,
                    CashEarned,
                    CashTotal,
                    PrimWeapon,
                    SecWeapon,
                    BulletsShotPri,
                    BulletsHitPri,
                    BulletsShotSec,
                    BulletsHitSec,
                    KillEasy,
                    KillMid,
                    KillHard,
                    KillDan,
                    Beacons,
                    Crates,
                    PowerZeus,
                    PowerSmush,
                    PowerSlow,
                    SpawnEasy,
                    SpawnMid,
                    SpawnHard,
                    playerLevel,
                    barrels,
                    headShots}, this.RegisterGamePlayOperationCompleted, userState);
    }
    
    private void OnRegisterGamePlayOperationCompleted(object arg) {
        if ((this.RegisterGamePlayCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.RegisterGamePlayCompleted(this, new RegisterGamePlayCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    public new void CancelAsync(object userState) {
        base.CancelAsync(userState);
    }
}
