// Stand-in for the game's Android activity, reached as in Unity through AndroidJavaClass:
// it notes each call with its arguments and shows nothing (no ad is ever shown or reported watched).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        static AndroidJavaObject activity = new AndroidJavaObject();

        public AndroidJavaClass(string className)
        {
        }

        /// <summary>
        /// Any field name gives the one recording activity.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)activity;
        }
    }

    public class AndroidJavaObject
    {
        /// <summary> Each call to the activity: its name, then its arguments, space-separated. </summary>
        public static List<string> calls = new List<string>();

        public void Call(string methodName, params object[] args)
        {
            calls.Add(string.Join(" ", new object[] { methodName }.Concat(args)));
        }
    }
}
