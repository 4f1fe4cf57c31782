// Stand-in for Unity's UnityEngine.AsyncOperation: a background engine job; here every job is already done.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get { return true; } }

        public float progress { get { return 1f; } }
    }
}
