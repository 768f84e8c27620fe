// Stand-in for DOTween's getter/setter delegates (DOTween can't be had here).
namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}
