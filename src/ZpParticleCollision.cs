/*
 * Forwards particle collisions to script methods named in the inspector. Each hit first sends the
 * stop message, with the receive method's name as its argument, and then the receive message with
 * the hit GameObject. m_SendType selects whether these go to this object, up its parents or down
 * its children, and missing receivers are ignored.
 */
using UnityEngine;

[AddComponentMenu("BM-Script/ZpParticleCollision")]
public class ZpParticleCollision : MonoBehaviour
{
	public enum SEND_TYPE
	{
		NORMAL = 0,
		UPWARD,
		BROADCAST,
	};
	
	public string m_ReceiveFunctionName = "ReceiveParticleCollision";
	public string m_StopFunctionName = "StopReceiveParticleCollision";
	
	public SEND_TYPE m_SendType = SEND_TYPE.UPWARD;
	
	private void OnParticleCollision(GameObject InGameObject)
	{
		if(m_SendType == SEND_TYPE.NORMAL)
		{
			this.SendMessage(m_StopFunctionName, m_ReceiveFunctionName, SendMessageOptions.DontRequireReceiver);
			this.SendMessage(m_ReceiveFunctionName, InGameObject, SendMessageOptions.DontRequireReceiver);
		}
		else if(m_SendType == SEND_TYPE.UPWARD)
		{
			this.SendMessageUpwards(m_StopFunctionName, m_ReceiveFunctionName, SendMessageOptions.DontRequireReceiver);
			this.SendMessageUpwards(m_ReceiveFunctionName, InGameObject, SendMessageOptions.DontRequireReceiver);
		}
		else if(m_SendType == SEND_TYPE.BROADCAST)
		{
			this.BroadcastMessage(m_StopFunctionName, m_ReceiveFunctionName, SendMessageOptions.DontRequireReceiver);
			this.BroadcastMessage(m_ReceiveFunctionName, InGameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
