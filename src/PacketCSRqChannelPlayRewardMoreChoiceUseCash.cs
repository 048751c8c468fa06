/*
 * Carries a single IsUseCoupon flag. Encoding writes it as one byte and decoding reads one byte
 * back, so the body is always exactly one byte.
 */
using System;
using System.IO;
using AldaRo;
public class PacketCSRqChannelPlayRewardMoreChoiceUseCash {
	public Boolean IsUseCoupon;

	//==========================================================
	public PacketCSRqChannelPlayRewardMoreChoiceUseCash() {}

	public PacketCSRqChannelPlayRewardMoreChoiceUseCash( Boolean p_IsUseCoupon ) 
	{
		this.IsUseCoupon = p_IsUseCoupon;
	}

	//==========================================================
	public PacketCSRqChannelPlayRewardMoreChoiceUseCash( PacketCSRqChannelPlayRewardMoreChoiceUseCash p_PacketCSRqChannelPlayRewardMoreChoiceUseCash ) {
		IsUseCoupon = p_PacketCSRqChannelPlayRewardMoreChoiceUseCash.IsUseCoupon;
	}

	//==========================================================
	public Object Clone() {
		// The flag is a value type, so the clone is independent.
		return this.MemberwiseClone();
	}

	//==========================================================
	public void StreamEncoding( BinaryWriter output ) {
		// BinaryWriter writes true as 1 and false as 0.
		output.Write( IsUseCoupon );
	}

	//==========================================================
	public void StreamDecoding( BinaryReader src ) {
		// ReadBoolean treats any nonzero byte as true, so a byte of 2 also decodes as true.
		IsUseCoupon = src.ReadBoolean();
	}
}
