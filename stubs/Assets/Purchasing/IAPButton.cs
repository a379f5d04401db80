// Stand-in for the store (in-app billing): the store button that a scene puts on an in-app item, with
// its product id and the two answers the scene wires. There is no billing service here: the store takes
// no payment, so every purchase fails. Only code among the tests sets paid.
using UnityEngine.Events;

namespace UnityEngine.Purchasing
{
    public class IAPButton : MonoBehaviour
    {
        public static bool paid;
        public string productId;
        public UnityEvent onPurchaseComplete = new UnityEvent();
        public UnityEvent onPurchaseFailed = new UnityEvent();

        // The item's Button calls this on a tap.
        public void Purchase()
        {
            Debug.Log("[store] " + productId + (paid ? " paid" : " not paid"));
            (paid ? onPurchaseComplete : onPurchaseFailed).Invoke();
        }
    }
}
