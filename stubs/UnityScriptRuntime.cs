// Replacement for UnityScript's runtime library (UnityScript.Lang), which no registry serves: only
// the members that the scripts converted from UnityScript call.
using System.Collections;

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
}
