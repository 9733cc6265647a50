using System;
using System.Threading;

/// <summary>
/// Runs work off the main thread (the QR decoding); the callers only set fields that the main
/// thread polls.
/// </summary>
public static class Loom
{
    public static void RunAsync(Action action)
    {
        ThreadPool.QueueUserWorkItem(state => action());
    }
}
