/*
 * Holds one KMDeviceInfo and delegates its serialization to it, so the wire form of this type is
 * exactly that record's. Encoding fills in a default instance when the field is null, and decoding
 * always builds a new one. A reader therefore always finds a KMDeviceInfo part in the stream.
 */
using System.IO;
using UnityEngine;

namespace AldaRo
{
    //========================================================================================
    // KMPlayerDataCache
    //========================================================================================
    public class KMPlayerDataCache
    {
        public KMDeviceInfo DeviceInfo;

        public KMPlayerDataCache()
        {
        }

        public KMPlayerDataCache(KMDeviceInfo p_DeviceInfo)
        {
            // The copy constructors build a separate KMDeviceInfo, while Clone below shares the
            // same instance with the original.
            this.DeviceInfo = new KMDeviceInfo(p_DeviceInfo);
        }

        public KMPlayerDataCache(KMPlayerDataCache p_KMPlayerDataCache)
        {
            this.DeviceInfo = new KMDeviceInfo(p_KMPlayerDataCache.DeviceInfo);
        }

        //----------------------------------------------------------------------------------------
        // Clone.
        //----------------------------------------------------------------------------------------
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        //----------------------------------------------------------------------------------------
        // StreamEncoding.
        //----------------------------------------------------------------------------------------
        public void StreamEncoding(BinaryWriter output)
        {
            // Assigns the default into this object as a side effect of writing.
            if (this.DeviceInfo == null) { this.DeviceInfo = new KMDeviceInfo(); }
            this.DeviceInfo.StreamEncoding(output);
        }

        //----------------------------------------------------------------------------------------
        // StreamDecoding.
        //----------------------------------------------------------------------------------------
        public void StreamDecoding(BinaryReader src)
        {
            this.DeviceInfo = new KMDeviceInfo();
            this.DeviceInfo.StreamDecoding(src);
        }
    }
}
