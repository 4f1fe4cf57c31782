/*
 * Holds a type-test extension method and an Init that only logs.
 */
namespace DG.Tweening{
    public static class DOTweenAnimationExtensions{
        /// <summary>
        /// Returns t is T, so it is true when t's runtime type is T or derives from or implements
        /// it, and false when t is null.
        /// </summary>
        public static bool IsSameOrSubclassOf<T>(
            this UnityEngine.Component t) => t is T;
    }

    public static class DOTweenModuleUtils{
        public static void Init(){
            UnityEngine.Debug.Log(
                "DOTweenModuleUtils.Init");
        }
    }
}
