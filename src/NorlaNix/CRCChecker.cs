/*
 * Holds one FastCRC, created and initialized in the constructor, and forwards CRC requests to it.
 * INSTANCE offers a shared, ready-made checker.
 */
namespace NorlaNix
{
    public class CRCChecker
    {
        private FastCRC m_crc;
        public CRCChecker()
        {
            if (m_crc == null)
            {
                m_crc = new FastCRC();
                m_crc.Init();
            }
        }

        public static CRCChecker INSTANCE = new CRCChecker();
        public bool GetCRC(byte[] buffer, int length, ref uint CRC)
        {
            return m_crc.GetCRC(buffer, length, ref CRC);
        }
    }
}
