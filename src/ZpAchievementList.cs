/*
 * A MonoBehaviour with only an empty Start and no state.
 */
using UnityEngine;

public class ZpAchievementList : MonoBehaviour 
{
#region Monobehavior functions  
    void Start()
    {
    }
#endregion
}
