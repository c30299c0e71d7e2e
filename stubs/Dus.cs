// Stand-in for Ixvera.Proglibs.Dus, the maker's trace library: traces go to standard error under
// the name given to Init. Fatal traces and throws, where the real one ends the process.
using System;

namespace Ixvera.Proglibs.Dus
{
    public static class Dus
    {
        private static string sName = "";

        public static void Init(string name)
        {
            sName = name;
        }

        public static void Trace1(string message)
        {
            Write("T1", message);
        }

        public static void Trace2(string message)
        {
            Write("T2", message);
        }

        public static void NonFatalException(Exception e)
        {
            Write("NONFATAL", e.ToString());
        }

        public static void Fatal(string message)
        {
            Write("FATAL", message);
            throw new InvalidOperationException("Fatal: " + message);
        }

        public static void Fatal(string message, string file, int line, string function)
        {
            Fatal(message + " (" + function + ", " + file + ":" + line + ")");
        }

        public static void Assert(bool condition, string message, string file, int line, string function)
        {
            if (!condition)
            {
                Fatal("Assertion failed: " + message, file, line, function);
            }
        }

        public static void Assert(bool condition, string message, string module, string file, int line, string function)
        {
            Assert(condition, module + ": " + message, file, line, function);
        }

        private static void Write(string level, string message)
        {
            Console.Error.WriteLine(sName + " " + level + ": " + message);
        }
    }
}
