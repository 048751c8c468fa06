/*
 * Balloon item that spawns a balloon pattern for a vehicle. It runs either through Execute, for a
 * local use, or through ExecuteByNetwork, when a remote use arrives. Both paths choose prefab,
 * duration and percent from the upgraded or normal settings and schedule ClearAll after 60
 * seconds. Only the local path broadcasts the use in multiplayer and marks the item as gone from
 * the inventory. The network path first filters out events for the local or locally simulated
 * vehicle.
 */
using UnityEngine;

public class ZpItemBallon : ZpItemBase {
    public GameObject	m_PrefabBallon;
	public GameObject	m_PrefabBallonUpgrade;
	
	public float		m_BallonDuration = 15.0f;
	public float		m_BallonDurationUpgrade = 5.0f;

	static public float m_BallonPercent = 0.5f;
	static public float m_BallonPercentUpgrade = 0.5f;
	
	/// <summary>
	/// The first instance to wake becomes the shared default, and later instances leave it
	/// unchanged.
	/// </summary>
	static public ZpItemBallon ms_ItemDefault;
    
    void Awake() {
        base.Awake();

        if (!ms_ItemDefault)
            ms_ItemDefault = this;
    }

    public void ExecuteByNetwork(ZpVehicleBase scriptOwner, bool upgraded, float buildupvalue, bool[] InPercentValue) {
        if (BallonNetworkException(scriptOwner, InPercentValue))
            return;

        m_Upgraded = upgraded;

		if(scriptOwner) {
			float duration;
			var prefab = m_Upgraded ? m_PrefabBallonUpgrade : m_PrefabBallon;
			duration = m_Upgraded ? m_BallonDurationUpgrade : m_BallonDuration;
			float per = m_Upgraded ? m_BallonPercentUpgrade : m_BallonPercent;
			ZpPatternBallon.Spawn(prefab, m_ScriptOwner, duration, per, m_Upgraded, InPercentValue);
		}

        Invoke("ClearAll", 60.0f);
    }

    /// <summary>
    /// Returns true, after storing the received seed array on the vehicle, for the local vehicle or
    /// a locally simulated one. ExecuteByNetwork then skips spawning for those vehicles and only
    /// the seed is recorded.
    /// </summary>
    public bool BallonNetworkException(ZpVehicleBase scriptOwner, bool[] InPercentValue) {
        if ((ZpGameGlobals.GetVehicleLOCAL() != null) && (ZpGameGlobals.GetVehicleLOCAL() == scriptOwner)) {
            scriptOwner.LastAddBallonSeed(InPercentValue);
            return true;
        }

        if (scriptOwner.IsLocalSimulate()) {
            scriptOwner.LastAddBallonSeed(InPercentValue);
            return true;
        }

        return false;
    }

    //Called by local. remote player calls ExecuteByNetwork
	public override bool Execute( float InPressedTime, bool InForward = true )
	{
		
		float duration;
        var prefab = m_Upgraded ? m_PrefabBallonUpgrade : m_PrefabBallon;
        duration = m_Upgraded ? m_BallonDurationUpgrade : m_BallonDuration;
		float per = m_Upgraded ? m_BallonPercentUpgrade : m_BallonPercent;

		ZpPatternBallon.Spawn(prefab, m_ScriptOwner, duration, per, m_Upgraded, null);
		
		if(ZpGameGlobals.OnMultiPlay())
			ZpEventListener.Broadcast("SendTCP_UseItemBallon", m_ScriptOwner.m_PlayerSlot, 0, m_Upgraded, 0.0f);
		
		m_IsValidInInven = false;
		
        Invoke("ClearAll", 60.0f);
		
		if(ZpGameGlobals.m_ScriptSC && m_ScriptOwner.IsVehicleLocal())
			ZpGameGlobals.m_ScriptSC.PlaySoundFx( SOUND_FX.BALLON );
				
		return true;
	}
}
