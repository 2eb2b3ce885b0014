// Own code: the engine's diagnostic log (a line to the trace listeners).
using System.Diagnostics;

namespace DorleRia.General.Sys
{
    public class Logger
    {
        private static readonly Logger s_instance = new Logger();

        public static Logger LoggerInstance { get { return s_instance; } }

        public void Write(string text)
        {
            Trace.WriteLine(text);
        }
    }
}
