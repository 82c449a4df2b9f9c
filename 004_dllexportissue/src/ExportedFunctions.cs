/*
 * Exposes an empty static Execute method marked DllExport, and an int property tagged with
 * Parameter attribute metadata.
 */
using System;
using dllexport_issue.dep;

namespace dllexport_issue
{
    public class ExportedFunctions
    {
        [Parameter(Index = 0, TestEnum = TestEnum.EnumValue)]
        public int SomeProp { get; set; }

        [DllExport()]
        public static void Execute()
        {

        }
    }
}
