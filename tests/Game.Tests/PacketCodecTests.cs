using System;
using System.IO;
using NorlaNix;
using Xunit;

namespace Game.Tests
{
    // The packet cipher, the checksum and a packet's own encoding, as the socket layer uses them.
    public class PacketCodecTests
    {
        [Fact]
        public void XorCipherChangesEveryFourthByteAndDecryptRestoresIt()
        {
            byte[] data = { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            byte[] copy = (byte[])data.Clone();
            Assert.True(Encryptor.INSTANCE.Encrypt(ref data, data.Length));
            Assert.NotEqual(copy[0], data[0]);
            Assert.Equal(copy[1], data[1]);
            Assert.NotEqual(copy[4], data[4]);
            Assert.Equal(copy[8], data[8]); // the tail past the last whole word stays plain
            Encryptor.INSTANCE.Decrypt(ref data, data.Length);
            Assert.Equal(copy, data);
        }

        [Fact]
        public void CrcIsTheMsbFirstCrc32OverTheGivenLength()
        {
            byte[] text = System.Text.Encoding.ASCII.GetBytes("123456789");
            uint crc = 0;
            Assert.True(CRCChecker.INSTANCE.GetCRC(text, text.Length, ref crc));
            Assert.Equal(0x89A1897Fu, crc); // CRC-32/POSIX check value without its final xor
            uint shorter = 0;
            CRCChecker.INSTANCE.GetCRC(text, 8, ref shorter);
            Assert.NotEqual(crc, shorter);
        }

        [Fact]
        public void LoginPacketRoundTripsAndRejectsAnOverlongLength()
        {
            var ms = new MemoryStream();
            new PacketCSRqLoginPW("alice", null).StreamEncoding(new BinaryWriter(ms));
            Assert.Equal(4 + 5 + 4, ms.Length);

            var back = new PacketCSRqLoginPW();
            back.StreamDecoding(new BinaryReader(new MemoryStream(ms.ToArray())));
            Assert.Equal("alice", back.userID);
            Assert.Equal(string.Empty, back.Token);

            byte[] torn = ms.ToArray();
            torn[0] = 200; // a length longer than what is left
            Assert.Throws<InvalidDataException>(() =>
                new PacketCSRqLoginPW().StreamDecoding(new BinaryReader(new MemoryStream(torn))));
        }
    }
}
