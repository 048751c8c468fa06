/*
 * Its close handler destroys the panel's whole game object.
 */
using UnityEngine;

public class ZpLobby_Credit : MonoBehaviour {

    private void PressButton_Close()
    {
        Destroy(this.gameObject);
    }
}
