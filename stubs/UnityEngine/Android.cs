// Stand-in for Unity's bridge to the Java side: a Java class is found by its full name among the
// stand-ins in stubs/, and its members are called by name.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly object javaObject;

        internal AndroidJavaObject(object javaObject) { this.javaObject = javaObject; }

        public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

        public ReturnType Call<ReturnType>(string methodName, params object[] args) =>
            Wrap<ReturnType>(javaObject.GetType().GetMethod(methodName).Invoke(javaObject, args));

        /// <summary>An object that comes back from Java is wrapped as an AndroidJavaObject.</summary>
        internal static ReturnType Wrap<ReturnType>(object result) =>
            result != null && typeof(ReturnType) == typeof(AndroidJavaObject) ? (ReturnType)(object)new AndroidJavaObject(result) : (ReturnType)result;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly Type javaClass;

        public AndroidJavaClass(string className) : base(null) { javaClass = Type.GetType(className, true); }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) =>
            Wrap<ReturnType>(javaClass.GetMethod(methodName).Invoke(null, args));
    }

    /// <summary>The Java side calls C# through Invoke, which calls the C# method of that name.</summary>
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args) =>
            AndroidJavaObject.Wrap<AndroidJavaObject>(GetType().GetMethod(methodName).Invoke(this, args));
    }
}
