/// <summary>
/// The wound a WoundedLeg module treats; the bandage types skip stapling.
/// </summary>
public enum WOUNDTYPE
{
    LEGBANDAGE,
    HEADBANDAGE,
    LEGWOUND,
    ARMWOUND
}
