using UnityEngine;

[AddComponentMenu("BM-Script/ZpVehicleNetworkTransfrom")]
public class ZpVehicleNetworkTransfrom : MonoBehaviour
{
    struct State
    {
        internal double timestamp;
        
        internal Vector3 pos;
        
        internal Vector3 velocity;

        internal Quaternion rot;
        
        internal Vector3 angularVelocity;
    }

    /// <summary>
    /// Index 0 is the newest state. Only the first m_TimestampCount entries are treated as filled.
    /// </summary>
    State[] m_BufferedState = new State[20];
    int m_TimestampCount=0;
    public float m_SendPeriodSecond = 0.095F;
    public double m_InterpolationBackTime = 0.1;
    public double m_ExtrapolationLimit = 0.5;
    
    double m_PingPeriod = 2.5;
    double m_LastPingTime = 0;

    float m_LastSendTime=0;
    ZpVehicleBase m_ScriptVehicle;
    public void OnEnableSync(object n)
    {
        enableNetwork = true;
    }
    public void OnDisableSync(object n)
    {
        enableNetwork = false;
    }
    public void ResetTimeStampCount()
    {
        // Resets only the count. Old entries stay in the array until overwritten.
        m_TimestampCount = 0;
    }
    bool enableNetwork=false;
    void Start()
    {
        ZpNotificationCenter.instance.AddObserver(this, OnEnableSync, "ENABLE_SYNC_VEHICLESTATE");
        ZpNotificationCenter.instance.AddObserver(this, OnDisableSync, "DISABLE_SYNC_VEHICLESTATE");
        m_ScriptVehicle = GetComponent<ZpVehicleBase>();
    }
    void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
    {
        // Both sending and receiving stay off until the ENABLE_SYNC_VEHICLESTATE notification
        // arrives.
        if (enableNetwork == false) return;
        if (m_ScriptVehicle == null)
        {
            m_ScriptVehicle = GetComponent<ZpVehicleBase>();
        }



        // Send data to server
        if(stream.isWriting)
        {
            // Only send after a certain amount of time
            if (Time.realtimeSinceStartup - m_LastSendTime > (m_SendPeriodSecond))
            {
                Vector3 pos = rigidbody.position;
                Quaternion rot = rigidbody.rotation;
                Vector3 velocity = rigidbody.velocity;
                Vector3 angularVelocity = rigidbody.angularVelocity;
                
                // The write order must match the read order: pos, velocity, rot, angularVelocity,
                // lap, distance.
                stream.Serialize(ref pos);
                stream.Serialize(ref velocity);
                stream.Serialize(ref rot);
                stream.Serialize(ref angularVelocity);
                stream.Serialize(ref m_ScriptVehicle.m_CurrentLap);
                stream.Serialize(ref m_ScriptVehicle.m_CurrentDistance);

                //last send time
                m_LastSendTime = Time.realtimeSinceStartup;
            }

            return;
        }

        //otherwise it is reading.  We should be the server so read it from the client
        {
            Vector3 pos = Vector3.zero;
            Vector3 velocity = Vector3.zero;
            Quaternion rot = Quaternion.identity;
            Vector3 angularVelocity = Vector3.zero;
            
            stream.Serialize(ref pos);
            stream.Serialize(ref velocity);
            stream.Serialize(ref rot);
            stream.Serialize(ref angularVelocity);
            stream.Serialize(ref m_ScriptVehicle.m_CurrentLap);
            stream.Serialize(ref m_ScriptVehicle.m_CurrentDistance);
            
            // Refreshed at most every 2.5s. The back time becomes the average ping in seconds; for
            // example, 80 ms gives 0.08. A value of -1 or less disables this adjustment.
            if (Network.time - m_LastPingTime > m_PingPeriod)
            {
                {
                    int AverageNetworkLatency = Network.GetAveragePing(info.sender);
                    
                    // adjust the time venue.
                    if (m_InterpolationBackTime > -1)
                        m_InterpolationBackTime = AverageNetworkLatency / 1000.0;
                }
                
                m_LastPingTime = Network.time;
            }

            // Shift buffer contents, oldest data erased, 18 becomes 19, ... , 0 becomes 1
            for (int i = m_BufferedState.Length - 1; i >= 1; i--)
            {
                m_BufferedState[i] = m_BufferedState[i - 1];
            }

            // Save currect received state as 0 in buffer, safe to overwrite after shifting
            State state;

            state.timestamp = info.timestamp;
            state.pos = pos;
            state.velocity = velocity;
            state.rot = rot;
            state.angularVelocity = angularVelocity;

            m_BufferedState[0] = state;
            
            // Increment state count but never exceed buffer size
            m_TimestampCount = Mathf.Min(m_TimestampCount + 1, m_BufferedState.Length);
            
            // Check integrity, lowest numbered state in the buffer is newest and so on
            for (int i = 0; i < m_TimestampCount-1; i++)
            {
                // Out-of-order timestamps are only logged; the buffer is not reordered.
                if(m_BufferedState[i].timestamp<m_BufferedState[i+1].timestamp)
                {
                    ZpLog.Normal(ZpLog.E_Category.None, "State inconsistent");
                }
            }
        }
    }
    
    void Update()
    {
        // This is the target playback time of the rigid body
        double interpolationTime = Network.time - m_InterpolationBackTime;

        // Use interpolation if the target playback time is present in the buffer
        if (m_BufferedState[0].timestamp > interpolationTime)
        {
            // Go through buffer and find correct state to play back
            for (int i = 0; i < m_TimestampCount; i++)
            {
                // Picks the first state at or older than the target time. If none qualifies, falls
                // back to the oldest filled state.
                if (m_BufferedState[i].timestamp <= interpolationTime || i == m_TimestampCount - 1)
                {
                    // The state one slot newer (<100ms) than the best playback state
                    State rhs = m_BufferedState[Mathf.Max(i - 1, 0)];
                    // The best playback state (closest to 100 ms old (default time))
                    State lhs = m_BufferedState[i];

                    // Use the time between the two slots to determine if interpolation is necessary
                    double length = rhs.timestamp - lhs.timestamp;

                    // When i is 0, lhs and rhs are the same state, length is 0, and t stays 0.
                    float t = 0.0F;
                    // As the time difference gets closer to 100 ms t gets closer to 1 in 
                    // which case rhs is only used

                    // Example:
                    // Time is 10.000, so sampleTime is 9.900 
                    // lhs.time is 9.910 rhs.time is 9.980 length is 0.070
                    // t is 9.900 - 9.910 / 0.070 = 0.14. So it uses 14% of rhs, 86% of lhs.
                    if (length > 0.0001)
                        t = (float)((interpolationTime - lhs.timestamp) / length);
                    
                    Vector3 final_pos=Vector3.Lerp(lhs.pos, rhs.pos, t);
                    Quaternion final_rot=Quaternion.Slerp(lhs.rot, rhs.rot, t);

                    
                    // Eases toward the target instead of snapping. At 60 fps each frame moves
                    // about 4% of the way (1/60 × 2.5). This branch writes the local transform;
                    // extrapolation writes the rigidbody.
                    transform.localPosition=Vector3.Lerp(transform.localPosition, final_pos, Time.deltaTime*2.5f);
                    transform.localRotation=Quaternion.Slerp(transform.localRotation, final_rot, Time.deltaTime*10f);

                    return;
                }
            }
        }
        else
        {
            // Played back state has last registered state
            // Send player to last known position but no further (using extrapolation)
            // 원본에서 State태그가 들어간 구조체가 최신 상태를 가지고 있으며, 새로운 객체가 이전 상태로 밀리는 구조이다.
            // size는 20이다.
            if (m_TimestampCount > 0)
            {
                // Extrapolation needs at least one received state. With none, the vehicle is left
                // as it is.
                State AState = m_BufferedState[0];

                // Calculate difference between when the state was received 
                // and the estimated current remote time 
                float extrapolationLength = (float)(interpolationTime - AState.timestamp);

                // Don't extrapolate for more than 500 milliseconds
                if (extrapolationLength < m_ExtrapolationLimit)
                {
                    // Angle in degrees = seconds × rad/s × Rad2Deg. For example, 0.2s at 1 rad/s
                    // is about 11.5°.
                    float axisLength = extrapolationLength * AState.angularVelocity.magnitude * Mathf.Rad2Deg;
                    Quaternion angularRotation = Quaternion.AngleAxis(axisLength, AState.angularVelocity);
                    
                    {
                    // Kinematic bodies are not moved by extrapolation.
                    if (rigidbody.isKinematic == false)
                    {
                    rigidbody.position = Vector3.Lerp(rigidbody.position,
                                              AState.pos + AState.velocity * extrapolationLength,
                                              Time.deltaTime*2.5f);
                        
                    rigidbody.rotation = Quaternion.Slerp(rigidbody.rotation,
                        angularRotation * AState.rot,
                        Time.deltaTime*10.0f);
                        // Received velocities are copied so physics keeps the body moving between
                        // updates.
                        rigidbody.velocity = AState.velocity;
                        rigidbody.angularVelocity = AState.angularVelocity;
                        }
                    }
                }
            }
        }

    }
}
