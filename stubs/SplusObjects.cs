// Stands in for the runtime that a control system provides to SIMPL+ modules:
// Crestron.Logos.SplusObjects, only the members that the module calls.
using Crestron.SimplSharp;

namespace Crestron.Logos.SplusObjects
{
    public enum CrestronStringEncoding { eEncodingASCII }

    public class SplusExecutionContext { }

    /// <summary>A string of bytes, one per character, that holds at most maxLength of them.</summary>
    public class CrestronString
    {
        private readonly int maxLength;
        internal string Value = "";

        public CrestronString(CrestronStringEncoding encoding, int maxLength, SplusObject owner)
        {
            this.maxLength = maxLength;
        }

        /// <summary>Keeps the first maxLength characters of value; the rest is dropped.</summary>
        public void UpdateValue(string value)
        {
            Value = value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }

        public static implicit operator CrestronString(string value)
        {
            CrestronString result = new CrestronString(CrestronStringEncoding.eEncodingASCII, value.Length, null);
            result.UpdateValue(value);
            return result;
        }

        public static string operator +(CrestronString a, CrestronString b) { return a.Value + b.Value; }

        public override string ToString() { return Value; }
    }

    public class SplusObject
    {
        protected static CCriticalSection g_criticalSection;

        public SplusObject(string instanceName, string referenceId, CrestronStringEncoding encoding) { }

        public int Mod(int a, int b) { return a % b; }

        /// <summary>The character code at a 1-based position.</summary>
        public int Byte(CrestronString source, int position) { return source.Value[position - 1]; }
    }
}
