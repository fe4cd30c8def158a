using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;

namespace RenveLix
{
    // The VB runtime's Val and IsNumeric, which the converted code calls by these names.
    internal static class NumericHelper
    {
        public static double Val(object expression) => Conversion.Val(expression);

        public static bool IsNumeric(object expression) => Information.IsNumeric(expression);
    }

    internal static class ConversionHelper
    {
        // VB's My.Application.CommandLineArgs: the arguments without the program's own path.
        public static IEnumerable<string> CommandLineArgs => Environment.GetCommandLineArgs().Skip(1);
    }
}
