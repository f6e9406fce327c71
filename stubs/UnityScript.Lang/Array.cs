// Working replacement of the UnityScript runtime's dynamic Array and helpers (no package serves them).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
    public class Array : IEnumerable
    {
        internal readonly List<object> items = new List<object>();

        public Array() { }
        /// <summary>Copies the items of an enumerable.</summary>
        public Array(IEnumerable items) { foreach (object o in items) this.items.Add(o); }
        public Array(params object[] items) => this.items.AddRange(items);
        public static implicit operator Array(System.Array a) => new Array((IEnumerable)a);

        /// <summary>As in a script array: reading past the end gives null, writing past it grows the array.</summary>
        public object this[int index]
        {
            get => index < items.Count ? items[index] : null;
            set { while (items.Count <= index) items.Add(null); items[index] = value; }
        }
        public int length => items.Count;
        public void Add(object o) => items.Add(o);
        public void RemoveAt(int i) => items.RemoveAt(i);
        public void Clear() => items.Clear();
        public IEnumerator GetEnumerator() => new Enumerator(this);

        internal class Enumerator : IEnumerator
        {
            internal readonly Array array;
            internal int index = -1;
            public Enumerator(Array array) { this.array = array; }
            public object Current => array.items[index];
            public bool MoveNext() => ++index < array.items.Count;
            public void Reset() => index = -1;
        }
    }

    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object o) => o is Array a ? a.GetEnumerator() : ((IEnumerable)o).GetEnumerator();
        /// <summary>Writes back the element that a loop over an Array is at.</summary>
        public static void Update(IEnumerator e, object value) { if (e is Array.Enumerator ae) ae.array.items[ae.index] = value; }
    }

    public static class UnityBuiltins
    {
        public static int parseInt(float f) => (int)f;
        public static int parseInt(string s) => int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : (int)parseFloat(s);
        public static float parseFloat(string s) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f;
        public static float parseFloat(float f) => f;
    }
}
