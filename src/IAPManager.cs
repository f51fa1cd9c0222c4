using UnityEngine;

/// <summary>
/// Buys the ad removal from the app store; a completed purchase is stored under "ADD_OFF".
/// </summary>
public class IAPManager : MonoBehaviour {

    public void buyProduct() {
        Store.purchase("add_off", (bool paid) => {
            if (paid) {
                PlayerPrefs.SetString("ADD_OFF", "ADD_OFF");
                GameMgr.instance.purchase_add_off = true;
            }
        });
    }
}
