/*
 * Each button handler broadcasts one event, then destroys this dialog's game object.
 */
using UnityEngine;

public class ZpMessageBox_InduceAdmission : MonoBehaviour {

	void Press_Comfirm()
	{
		ZpEventListener.Broadcast("MessageBoxConfirm_Admission_Yes");
		Destroy(this.gameObject);
	}
	
	void Press_Cancel()
	{
		ZpEventListener.Broadcast("SHOW_NEXT_POPUP_DIALOG");
		Destroy(this.gameObject);
	}
}
