/*
 * Popup that listens for the "CheatSucces" event. It sends a fixed cheat message over TCP and logs
 * the result code it gets back.
 */
using UnityEngine;

public class ZpCheatWindow : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        ZpEventListener.AddListener("CheatSucces", this);
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void PressButton_Close()
    {
        DestroyImmediate(gameObject);
    }

    #region SEND_MSG
    void SendCheat()
    {
        ZpGlobals.Network.SendTCP_CheatMsg("TEST");
    }

    void CheatSucces(short succes)
    {
        // Only SUCCESS is told apart; every other code logs the error text.
        ClientErrorMessage msg = (ClientErrorMessage)succes;
        switch(msg)
        {
            case ClientErrorMessage.SUCCESS:
                NGUIDebug.Log("teat");
                break;
            default:
                NGUIDebug.Log("error");
                break;
        }
    }
    #endregion
}
