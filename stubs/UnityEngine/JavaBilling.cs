// Stand-in for Google Play billing behind iabWrapper's Java class (not rebuilt). Every purchase,
// the premium one and restoring included, answers unpaid and credits nothing. Only a test's own call to
// MarkPaid lets one purchase of that item through; it then sends the matching storeDisplay
// callback (BuyGems5 -> AddGems5 "5", BuyAxM5000 -> AddAxm5000 "5000").
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class JavaBilling : JavaClass
    {
        internal static readonly HashSet<string> paid = new HashSet<string>();
        // The object that holds storeDisplay in the store scene.
        public const string StoreObject = "Main Camera";

        public static void MarkPaid(string item) { paid.Add(item); }

        internal override object Call(string method, object[] args)
        {
            if (!paid.Remove(method) || !method.StartsWith("Buy"))
            {
                Engine.Output("Billing: " + method + " did not go through; nothing was charged or credited");
                return null;
            }
            string amount = method.StartsWith("BuyGems") ? method.Substring(7) : method.Substring(6);
            Engine.UnitySendMessage(StoreObject, method.StartsWith("BuyGems") ? "AddGems" + amount : "AddAxm" + amount, amount);
            return null;
        }
    }
}
