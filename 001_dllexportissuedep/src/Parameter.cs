/*
 * Defines an attribute that holds an integer index and a TestEnum value, and that enum.
 */
using System;

namespace dllexport_issue.dep
{
    public class ParameterAttribute : Attribute
    {
        public int Index { get; set; }
        public TestEnum TestEnum { get; set; }
    }

    public enum TestEnum
    {
        one,
        two,
        EnumValue,
    }
}
