// Stand-in for the DOTween namespace: the game's scripts import it and call none of its members.
namespace DG.Tweening
{
    public static class DOTween { }
}
