// Stand-in for DOTween (DG.Tweening): only initialisation.
namespace DG.Tweening
{
    public static class DOTween
    {
        public static bool initialized;
        public static void Init() { initialized = true; }
    }
}
