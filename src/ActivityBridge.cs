/*
 * Forwards game telemetry calls to the SOAP activity service through static wrappers over the
 * generated proxy. Each wrapper builds a fresh ActivityWebService, so the service address is read
 * from the ACTIVITY_SERVICE_URL environment variable on every call and no state is shared between
 * calls. Every call is synchronous, blocks until the server replies, and returns that reply as is.
 */
using System;

public static class ActivityBridge
{
    public static string GetServerTime()
    {
        // Because the proxy is created here, a change to the environment variable takes effect on
        // the next call without a restart.
        ActivityWebService customServer = new ActivityWebService();
        return customServer.GetServerTime();
    }

    public static bool RegisterDevice(string deviceUid, DateTime deviceTime, string deviceModel, string deviceType, string gpuName, string gpuType, string gpuVendor,
        string gpuVersion, int gpuMem, string deviceOs, string cpuType, int cpuCount, int deviceMem, string country)
    {
        ActivityWebService customServer = new ActivityWebService();
        // Arguments are passed by position, so their order must match the proxy signature;
        // swapping two strings such as gpuName and gpuType would still compile but send the wrong
        // fields.
        return customServer.RegisterDevice(deviceUid, deviceTime, deviceModel, deviceType, gpuName, gpuType, gpuVendor, gpuVersion, gpuMem, deviceOs, cpuType, cpuCount, deviceMem, country);
    }
    
    public static bool DeRegisterDevice(string deviceUid, DateTime deviceTime)
    {
        ActivityWebService customServer = new ActivityWebService();
        return customServer.DeRegisterDevice(deviceUid, deviceTime);
    }

    public static bool RegisterPurchase(string deviceUid, DateTime deviceTime, string itemLocation, string item, bool isVirtualItem, float value, string unit)
    {
        ActivityWebService customServer = new ActivityWebService();
        return customServer.RegisterPurchase(deviceUid, deviceTime, itemLocation, item, isVirtualItem, value, unit);
    }

    public static bool RegisterGamePlay(string deviceUid, DateTime gameStartTime, int gameStartEnergy, int gameLength, int cashEarned, int cashTotal, string primWeapon,
        string secWeapon, int bulletsShotPri, int bulletsHitPri, int bulletsShotSec, int bulletsHitSec, int killEasy, int killMid, int killHard, bool killDan, int beacons,
        int crates, int powerZeus, int powerSmush, int powerSlow, int spawnEasy, int spawnMid, int spawnHard, int playerLevel, int barrels, int headShots)
    {
        ActivityWebService customServer = new ActivityWebService();
        return customServer.RegisterGamePlay(deviceUid, gameStartTime, gameStartEnergy, gameLength, cashEarned, cashTotal, primWeapon, secWeapon, bulletsShotPri, bulletsHitPri,
            bulletsShotSec, bulletsHitSec, killEasy, killMid, killHard, killDan, beacons, crates, powerZeus, powerSmush, powerSlow, spawnEasy, spawnMid, spawnHard, playerLevel, barrels, headShots);
    }
}
