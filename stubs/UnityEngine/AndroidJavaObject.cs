// Stand-in for Unity's AndroidJavaObject: `new AndroidJavaObject(className, args)` makes the
// stand-in of that Java class (JavaSignIn, JavaBilling, JavaDevice), and Call reaches its method
// of that name. What the Java side sends back goes through Engine.UnitySendMessage.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly JavaClass target;

        public AndroidJavaObject(string className, params object[] args)
        {
            switch (className.Substring(className.LastIndexOf('.') + 1))
            {
                case "fbWrapper": target = new JavaSignIn(); break;
                case "iabWrapper": target = new JavaBilling(); break;
                case "othersWrapper": target = new JavaDevice(); break;
                default: throw new Exception("java.lang.ClassNotFoundException: " + className);
            }
        }

        public void Call(string methodName, params object[] args) { target.Call(methodName, args); }

        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return (ReturnType)target.Call(methodName, args); }

        public void Dispose() { }
    }

    public abstract class JavaClass
    {
        internal abstract object Call(string method, object[] args);

        protected static Exception NoSuchMethod(string method) { return new Exception("java.lang.NoSuchMethodError: " + method); }
    }
}
