using UnityEngine;

/// <summary>
/// A menu's back button: a click, or a call from code, sends functionName to target.
/// </summary>
public class ZpBackButton : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    public void OnClick()
    {
        if (target != null && !string.IsNullOrEmpty(functionName))
            target.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
    }
}
