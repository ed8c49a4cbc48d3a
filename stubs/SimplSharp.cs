// Stands in for the runtime that a control system provides to SIMPL+ modules:
// Crestron.SimplSharp, only the members that the module calls.
using System.Threading;

namespace Crestron.SimplSharp
{
    public class CCriticalSection { }

    /// <summary>An event that stays signalled from Set until Reset.</summary>
    public class CEvent
    {
        private readonly ManualResetEvent handle = new ManualResetEvent(false);

        public bool Set() { return handle.Set(); }
        public bool Reset() { return handle.Reset(); }
        /// <summary>True if the event was signalled within timeoutMs; -1 waits without end.</summary>
        public bool Wait(int timeoutMs) { return handle.WaitOne(timeoutMs); }
        public void Close() { handle.Close(); }
    }

    public class CMutex
    {
        private readonly Mutex mutex = new Mutex();

        public bool WaitForMutex() { return mutex.WaitOne(); }
        public void ReleaseMutex() { mutex.ReleaseMutex(); }
        public void Close() { mutex.Close(); }
    }
}
