/*
 * Scene manager for the leg-wound level; it uses only the base class.
 */
using UnityEngine;

public class LegWoundScene : CustomSceneManager
{
}
