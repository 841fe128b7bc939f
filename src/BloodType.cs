/// <summary>
/// Blood groups in the order of BloodGroupManager's colours and toggles; the name is what is saved
/// and shown.
/// </summary>
public enum BloodType
{
    APositive,
    OPositive,
    BPositive,
    ABPositive,
    ANegative,
    ONegative,
    BNegative,
    ABNegative
}
