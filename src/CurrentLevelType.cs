/// <summary>
/// What the player's hands hold in a level; SchoolDoctorGameManager.SetIKBasedOnLevelType shows the
/// chair or the defib and sets the character's flags from it.
/// </summary>
public enum CurrentLevelType
{
    None,
    Bp,
    Stature,
    Defib
}
