// Stand-in for Quest.Shared.Processing (the maker's shared library): callbacks of long processes.
namespace Quest.Shared.Processing
{
    public delegate void ProcessDelegate(params object[] args);

    public interface ICallBack
    {
        bool IsAborted { get; }

        void SendPercentCallBack(int percent);

        void EndProcess();
    }

    /// <summary>
    /// A callback that nobody aborts; it stands in where the caller gives none.
    /// </summary>
    public class CallBack : ICallBack
    {
        public bool IsAborted
        {
            get { return false; }
        }

        public void SendPercentCallBack(int percent)
        {
        }

        public void EndProcess()
        {
        }

        public static void InitCallBack(ref ICallBack callback)
        {
            if (callback == null)
            {
                callback = new CallBack();
            }
        }
    }
}
