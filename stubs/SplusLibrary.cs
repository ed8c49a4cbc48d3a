// Stands in for the runtime that a control system provides to SIMPL+ modules:
// Crestron.Logos.SplusLibrary, only the members that the module calls.
using Crestron.Logos.SplusObjects;

namespace Crestron.Logos.SplusLibrary
{
    public static class Functions
    {
        public static bool TestForTrue(int value) { return value != 0; }

        public static int BoolToInt(bool value) { return value ? 1 : 0; }

        public static int Length(CrestronString source) { return source.Value.Length; }

        public static void ClearBuffer(CrestronString source) { source.Value = ""; }

        /// <summary>Removes the first character of source and returns its code.</summary>
        public static int GetC(CrestronString source)
        {
            int code = source.Value[0];
            source.Value = source.Value.Substring(1);
            return code;
        }
    }
}
