// Stand-in for a plug-in the game's files name in a `using` line but take nothing from:
// the DOTween tweening plug-in (DG.Tweening). An empty namespace.
namespace DG.Tweening { }
