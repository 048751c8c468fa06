/*
 * Packages a request to buy a special item tied to a goal: serial number, goal ID, goal state, a
 * one-byte bill type and a price. It encodes these to, or decodes them from, a binary stream in
 * declaration order.
 */
using System.IO;
    public class PacketCSRqBuySpecialItem
    {
        public int SerialNumber;
        public int GoalID;
        public bool GoalState;
        public byte BillType;
        public int Price;

        public PacketCSRqBuySpecialItem() { }

        public PacketCSRqBuySpecialItem(int p_SerialNumber, int p_GoalID, bool p_GoalState, byte p_BillType, int p_Price)
        {
            SerialNumber = p_SerialNumber;
            GoalID = p_GoalID;
            GoalState = p_GoalState;
            BillType = p_BillType;
            Price = p_Price;
        }

        public PacketCSRqBuySpecialItem(PacketCSRqBuySpecialItem p_PacketCSRqBuySpecialItem) 
        {
            SerialNumber = p_PacketCSRqBuySpecialItem.SerialNumber;
            GoalID = p_PacketCSRqBuySpecialItem.GoalID;
            GoalState = p_PacketCSRqBuySpecialItem.GoalState;
            BillType = p_PacketCSRqBuySpecialItem.BillType;
            Price = p_PacketCSRqBuySpecialItem.Price;
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Writes 14 bytes: SerialNumber and GoalID as 4-byte ints, GoalState and BillType as 1
        /// byte each, then Price as a 4-byte int.
        /// </summary>
        public void StreamEncoding(BinaryWriter output)
        {
            output.Write(SerialNumber);
            output.Write(GoalID);
            output.Write(GoalState);
            output.Write(BillType);
            output.Write(Price);
        }

        /// <summary>
        /// Reads the fields back in written order. A stream shorter than 14 bytes makes
        /// BinaryReader throw EndOfStreamException partway, after earlier fields are already
        /// overwritten.
        /// </summary>
        public void StreamDecoding(BinaryReader src)
        {
            SerialNumber = src.ReadInt32();
            GoalID = src.ReadInt32();
            GoalState = src.ReadBoolean();
            BillType = src.ReadByte();
            Price = src.ReadInt32();
        }
    }
