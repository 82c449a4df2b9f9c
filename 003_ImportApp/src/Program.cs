/*
 * Starts the program by calling the native function Execute, exported by ExportLib.dll, through a
 * P/Invoke declaration.
 */
using System.Runtime.InteropServices;

namespace ImportApp
{
    class Program
    {
        static void Main(string[] args)
        {
            ImportClass.ExportMethod();
        }
    }

    public static class ImportClass
    {
        /// <summary>
        /// EntryPoint maps the export Execute to ExportMethod; StdCall must match the native
        /// export's calling convention.
        /// </summary>
        [DllImport("ExportLib.dll", EntryPoint = "Execute", CallingConvention = CallingConvention.StdCall)]
        public static extern void ExportMethod();
    }
}
