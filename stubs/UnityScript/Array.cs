// Stand-in for UnityScript's runtime Array (UnityScript.Lang.Array): a JavaScript-style list of
// objects that grows on assignment and prints its items joined with ",".
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array : IEnumerable
    {
        private readonly List<object> items = new List<object>();

        public Array() { }

        public Array(params object[] values)
        {
            items.AddRange(values);
        }

        public static implicit operator Array(System.Array values)
        {
            Array result = new Array();
            foreach (object value in values) result.items.Add(value);
            return result;
        }

        public int length
        {
            get { return items.Count; }
            set
            {
                if (value < items.Count) items.RemoveRange(value, items.Count - value);
                while (items.Count < value) items.Add(null);
            }
        }

        public object this[int index]
        {
            get { return items[index]; }
            set
            {
                if (index >= items.Count) length = index + 1;
                items[index] = value;
            }
        }

        public int Push(object value)
        {
            items.Add(value);
            return items.Count;
        }

        public int Unshift(object value, params object[] more)
        {
            items.InsertRange(0, more);
            items.Insert(0, value);
            return items.Count;
        }

        public void Clear()
        {
            items.Clear();
        }

        public System.Array ToBuiltin(Type type)
        {
            System.Array result = System.Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++)
                result.SetValue(Boo.Lang.Runtime.RuntimeServices.Coerce(items[i], type), i);
            return result;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public override string ToString()
        {
            return string.Join(",", items);
        }
    }
}
