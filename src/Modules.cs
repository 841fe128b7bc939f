/// <summary>
/// The gameplay modules ModulesManager can turn on; each module root is tagged with one through
/// ModuleType.
/// </summary>
public enum Modules
{
    NONE,
    WOUNDHEALINGBANDAGE,
    WOUNDHEALINGLEG,
    WOUNDHEALINGARM,
    ECG,
    MRI,
    CPR,
    HEADBANDAGE,
    HEIGHT,
    BLOODTEST,
    BLOODPRESSURE,
    WEIGHT,
    FULLBODYXRAY
}
