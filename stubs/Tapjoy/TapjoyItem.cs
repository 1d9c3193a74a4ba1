// Stand-in for the Tapjoy offer item on the registration screen: Show() shows it.
using UnityEngine;

public class TapjoyItem : MonoBehaviour
{
    public void Show() { gameObject.SetActive(true); }
}
