using System;
using System.Threading;

namespace RenveLix.Tests
{
    // Runs a test body on its own STA thread, as WinForms needs, and rethrows what it threw.
    internal static class Sta
    {
        internal static void Run(Action action)
        {
            Exception error = null;
            Thread thread = new Thread(() => { try { action(); } catch (Exception e) { error = e; } });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null) throw new Exception(error.Message, error);
        }
    }
}
