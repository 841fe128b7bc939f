// Stand-in for Unity namespaces that the game's scripts import but take no member from.
namespace UnityEngine.Rendering { public enum ShadowCastingMode { Off, On } }
namespace UnityEngine.Playables { public class PlayableDirector : Behaviour { } }
namespace UnityEngine.Advertisements { public static class Advertisement { } }
