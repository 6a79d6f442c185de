// Stand-in for the report program's WPF framework: its error trace.
using System;
using System.Diagnostics;

namespace ReflectionStudio.Core.Events
{
    public static class Tracer
    {
        public static void Error(string stackTrace, Exception ex)
        {
            Trace.TraceError("{0}\n{1}", ex.Message, stackTrace);
        }
    }
}
