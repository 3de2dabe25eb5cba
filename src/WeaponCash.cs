/// <summary>
/// The primary weapons whose cash multiplier WeaponConfig.AddCashWeapon gives.
/// </summary>
public enum WeaponCash
{
    DIRTYDIANA,
    NASTYBADGER,
    LIBERATOR,
    TZAR,
    WILDBOAR,
    GOLDENRUSSIAN,
    DESTRUCTOR,
    SHARK,
    BEAST,
    KING
}
