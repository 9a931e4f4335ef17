// Stand-in for the Android device side of othersWrapper's Java class: starting another app
// (the store page) only prints the package it would open.
namespace UnityEngine
{
    internal sealed class JavaDevice : JavaClass
    {
        internal override object Call(string method, object[] args)
        {
            if (method != "startActivity") throw NoSuchMethod(method);
            Engine.Output("Device: would open the store page of " + args[0]);
            return null;
        }
    }
}
