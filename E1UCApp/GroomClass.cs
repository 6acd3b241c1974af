/*
 * Keeps four parallel 32-entry tables indexed by destination; setTimeandPort writes one entry in
 * each, so a dstn of 32 or more throws IndexOutOfRangeException.
 */
using System;
using System.Xml.Serialization;

namespace E1UCApp
{
    public class GroomClass
    {
        public byte[] source = new byte[32];
        public byte[] E1 = new byte[32];
        public Byte[] emptydefaultbyte = new byte[32];
        public bool[] timeslotempty = new bool[32];
        public void setTimeandPort(byte dstn, byte src, byte e1,byte edb, bool tse)
        {
            source[dstn] = src;
            E1[dstn] = e1;
            emptydefaultbyte[dstn] = edb;
            timeslotempty[dstn] = tse;
        }

    }
}
