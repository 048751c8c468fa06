/*
 * Pairs an Int16 return code with an AldaRo.TD_EVENT_GAME_REWARD_POLICY, whose own StreamEncoding
 * and StreamDecoding handle the rest of the body right after the code. The constructors copy the
 * policy through its copy constructor, while Clone shares the same policy object.
 */
using UnityEngine;
using System.IO;

public class PacketCSRsGameRewardEvent
{
    public short retCode;
    public AldaRo.TD_EVENT_GAME_REWARD_POLICY tdGameRewardPolicy;

    public PacketCSRsGameRewardEvent() { }
    public PacketCSRsGameRewardEvent(short p_retCode, AldaRo.TD_EVENT_GAME_REWARD_POLICY p_tdGameRewardPolicy)
    {
        this.retCode = p_retCode;
        this.tdGameRewardPolicy = new AldaRo.TD_EVENT_GAME_REWARD_POLICY(p_tdGameRewardPolicy);
    }
    public PacketCSRsGameRewardEvent(PacketCSRsGameRewardEvent p_PacketCSRsGameRewardEvent)
    {
        this.retCode = p_PacketCSRsGameRewardEvent.retCode;
        this.tdGameRewardPolicy = new AldaRo.TD_EVENT_GAME_REWARD_POLICY(p_PacketCSRsGameRewardEvent.tdGameRewardPolicy);
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public void StreamEncoding(BinaryWriter output)
    {
        output.Write(this.retCode);
        // A null policy is replaced on this object with a default one, so a policy body is written
        // after the code whatever the field held.
        if (null == this.tdGameRewardPolicy)
        {
            this.tdGameRewardPolicy = new AldaRo.TD_EVENT_GAME_REWARD_POLICY();
        }
        this.tdGameRewardPolicy.StreamEncoding(output);
    }
    public void StreamDecoding(BinaryReader src)
    {
        retCode = src.ReadInt16();
        // A new policy instance is created on each decode, so a policy held from before is
        // replaced rather than overwritten in place.
        this.tdGameRewardPolicy = new AldaRo.TD_EVENT_GAME_REWARD_POLICY();
        this.tdGameRewardPolicy.StreamDecoding(src);
    }
}
