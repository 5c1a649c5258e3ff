// Stand-in for the phone's Java bridge (UnityEngine.AndroidJavaClass and AndroidJavaObject): nothing
// runs on a phone; each call and static read is printed, and an object shows the calls made on it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string className;
        private readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args) => Record(methodName, args);

        /// <summary>A call that returns an object gives this one back, as the Intent's setters do.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            return this is T self ? self : default;
        }

        public T GetStatic<T>(string fieldName)
        {
            Console.WriteLine($"[Android] {className}.{fieldName}");
            object value = typeof(T) == typeof(string) ? fieldName : new AndroidJavaObject(className + "." + fieldName);
            return (T)value;
        }

        private void Record(string methodName, object[] args)
        {
            string call = methodName + "(" + string.Join(", ", args.Select(a => a.ToString())) + ")";
            calls.Add(call);
            Console.WriteLine($"[Android] {className}.{call}");
        }

        public override string ToString() => className + "{" + string.Join("; ", calls) + "}";
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
