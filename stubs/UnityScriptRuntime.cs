// Replacement for UnityScript's runtime (Boo.Lang.Runtime and UnityScript.Lang), which no registry
// serves: only the members that the scripts converted from UnityScript call.
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string left, object right) => left + right;
        public static object Coerce(object value, Type toType) => Convert.ChangeType(value, toType);
    }
}

namespace UnityScript.Lang
{
    // UnityScript's growable, untyped array.
    public class Array : IEnumerable
    {
        readonly ArrayList items = new ArrayList();
        public int length => items.Count;
        public void Push(object value) => items.Add(value);
        public void Remove(object value) => items.Remove(value);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object collection) => ((IEnumerable)collection).GetEnumerator();
    }
}
