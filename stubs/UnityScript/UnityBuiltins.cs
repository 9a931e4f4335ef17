// Stand-in for the UnityScript runtime helpers the converted scripts call: parseInt, the empty
// enumerator of coroutines that never yield, and the JavaScript `length` of a string.
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        public static int parseInt(string value)
        {
            return int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }
    }

    public static class UnityRuntimeServices
    {
        public static readonly IEnumerator EmptyEnumerator = new object[0].GetEnumerator();
    }

    public static class Extensions
    {
        public static int get_length(string value)
        {
            return value.Length;
        }
    }
}

namespace Boo.Lang
{
    // The scripts import this namespace; nothing in it is used.
    internal static class Namespace { }
}
