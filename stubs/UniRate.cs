// Stand-in for the UniRate plugin: no rating dialog here. RateIfNetworkAvailable opens the app's store
// page when the network is reachable.
using UnityEngine;

public class UniRate {
    public static UniRate Instance { get; } = new UniRate();

    public void RateIfNetworkAvailable() {
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        }
    }
}
