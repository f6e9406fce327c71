// Working replacement of the Boo runtime helpers that the decompiled scripts call (no package serves them).
using System;
using System.Collections;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>String concatenation as the scripts write it: null counts as empty.</summary>
        public static string op_Addition(string a, object b) => (a ?? "") + Text(b);
        public static string op_Addition(object a, string b) => Text(a) + (b ?? "");
        public static string op_Addition(string a, string b) => (a ?? "") + (b ?? "");
        static string Text(object o) => o is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : o?.ToString() ?? "";

        /// <summary>The "in" operator on strings: is the first inside the second.</summary>
        public static bool op_Member(string part, string whole) => whole != null && whole.Contains(part ?? "");

        public static object Coerce(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (type == typeof(UnityScript.Lang.Array) && value is IEnumerable e) return new UnityScript.Lang.Array(e);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        public static int UnboxInt32(object value) => value is IConvertible c ? (int)c.ToDouble(CultureInfo.InvariantCulture) : 0;
        public static float UnboxSingle(object value) => value is IConvertible c ? (float)c.ToDouble(CultureInfo.InvariantCulture) : 0f;
    }
}
