// Stand-ins for the App Circle ad service and the store's offer of the full version, which always
// answers unpaid: the offer is shown and nothing is bought.
using UnityEngine;

public static class AppCircle {
	public static void Launch() { Debug.Log("App Circle: more games"); }
}

public static class AppStore {
	public static void ShowFullVersionOffer() { Debug.Log("Store: full version offer (unpaid)"); }
}
