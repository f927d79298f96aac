// Stand-in for the vendor framework's tracing helpers: both write to System.Diagnostics.Trace.
namespace Nero.Framework.MediaLibrary.Helper
{
    using System;

    /// <summary>
    /// Traces exceptions.
    /// </summary>
    public class MHStackTrace
    {
        public static readonly MHStackTrace Instance = new MHStackTrace();

        public void Trace(Exception exception)
        {
            System.Diagnostics.Trace.WriteLine(exception);
        }
    }
}

namespace Nero.Library.Diagnostics
{
    /// <summary>
    /// Marks points in the trace.
    /// </summary>
    public static class Trace
    {
        public static void SetMark(string mark)
        {
            System.Diagnostics.Trace.WriteLine(mark);
        }
    }
}
