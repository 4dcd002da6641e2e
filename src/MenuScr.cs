/*
 * Screen component whose enable and disable hooks are empty.
 */
using UnityEngine;
using UnityEngine.UI;


public class MenuScr: MonoBehaviour {

	void OnEnable() {

	}
    void OnDisable() {
    }
}
