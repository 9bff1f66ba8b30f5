// Stand-in for DOTween (DG.Tweening): the game's files only import the namespace and call nothing in it, so this marks the namespace and holds nothing.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}
