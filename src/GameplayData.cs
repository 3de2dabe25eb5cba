using System;

/// <summary>
/// One round's statistics for the server. Monitor sends it at once or, offline, keeps it in its
/// JSON archive file until the next send.
/// </summary>
public class GameplayData
{
    public string deviceIdentifier;
    public DateTime dateTime;
    public int gameStartEnergy;
    public int gameLength;
    public int cashEarned;
    public int cashTotal;
    public string primWeapon;
    public string secWeapon;
    public int bulletsShotPri;
    public int bulletsHitPri;
    public int bulletsShotSec;
    public int bulletsHitSec;
    public int killEasy;
    public int killMid;
    public int killHard;
    public bool killDan;
    public int beacons;
    public int crates;
    public int powerZeus;
    public int powerSmush;
    public int powerSlow;
    public int spawnEasy;
    public int spawnMid;
    public int spawnHard;
    public int playerLevel;
    public int barrels;
    public int headShots;
}
