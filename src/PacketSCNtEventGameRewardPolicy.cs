/*
 * Wraps one AldaRo.TD_EVENT_GAME_REWARD_POLICY and hands the whole body to its own StreamEncoding
 * and StreamDecoding. A null policy is replaced on this object with a default one before writing,
 * and decoding creates a fresh instance to read into. The constructors copy through the policy's
 * copy constructor, while Clone shares it.
 */
using UnityEngine;
using System.IO;

public class PacketSCNtEventGameRewardPolicy
{
    public AldaRo.TD_EVENT_GAME_REWARD_POLICY tdGameRewardPolicy;

    public PacketSCNtEventGameRewardPolicy() { }
    public PacketSCNtEventGameRewardPolicy(AldaRo.TD_EVENT_GAME_REWARD_POLICY p_tdGameRewardPolicy)
    {
        this.tdGameRewardPolicy = new AldaRo.TD_EVENT_GAME_REWARD_POLICY(p_tdGameRewardPolicy);
    }
    public PacketSCNtEventGameRewardPolicy(PacketSCNtEventGameRewardPolicy p_PacketSCNtEventGameRewardPolicy)
    {
        this.tdGameRewardPolicy = new AldaRo.TD_EVENT_GAME_REWARD_POLICY(p_PacketSCNtEventGameRewardPolicy.tdGameRewardPolicy);
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        // The default instance ensures a policy body is written, so a decoder reading one finds
        // it.
        if (null == this.tdGameRewardPolicy)
        {
            this.tdGameRewardPolicy = new AldaRo.TD_EVENT_GAME_REWARD_POLICY();
        }
        this.tdGameRewardPolicy.StreamEncoding(output);
    }
    public void StreamDecoding(BinaryReader src)
    {
        this.tdGameRewardPolicy = new AldaRo.TD_EVENT_GAME_REWARD_POLICY();
        this.tdGameRewardPolicy.StreamDecoding(src);
    }
}
