// Replacement for Unity's AndroidJavaClass / AndroidJavaObject (the bridge to Android's Java side),
// written from the game's callers. There is no Java here: the class
// "com.unity3d.player.UnityPlayer" answers its static field "currentActivity" with the stand-in
// activity (PhoneActivity), which answers the calls.
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected AndroidJavaObject()
        {
        }

        public void Call(string methodName, params object[] args)
        {
            CallMethod(methodName, args ?? new object[0]);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return To<ReturnType>(CallMethod(methodName, args ?? new object[0]));
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return To<FieldType>(GetStaticField(fieldName));
        }

        /// <summary>Answers a call; a plain object has nothing behind it.</summary>
        protected virtual object CallMethod(string methodName, object[] args)
        {
            return null;
        }

        protected virtual object GetStaticField(string fieldName)
        {
            return null;
        }

        static T To<T>(object value)
        {
            if (value is T t) return t;
            if (value == null) return default(T);
            return (T)System.Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        protected override object GetStaticField(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                return PhoneActivity.Instance;
            return null;
        }
    }
}
