/*
 * Holds one fixed-size byte buffer that is used both to build outgoing packets and to parse
 * incoming ones, and it stores every number in network (big-endian) byte order. Unread data is the
 * window from m_nHead to m_nHead + m_nCount, and writes place bytes at index m_nCount. Each packet
 * starts with three ints: total length, main command and sub command. A reader calls IsPacket,
 * then BeginRead, then typed reads, then ReadEnd, and uses Make to slide leftover bytes back to
 * offset 0.
 */
using UnityEngine;
using System.Text;
using System;
using System.Net;

public class Cache
{
    /// <summary>
    /// Allocated once with nMax bytes and never grown, so every write and read is checked against
    /// fixed limits.
    /// </summary>
    public byte[] m_Buffer;
    public int m_nMax;    
    /// <summary>
    /// Number of unread bytes counted from m_nHead; it is also the index of the next written byte,
    /// which matches the end of the data only while m_nHead is 0.
    /// </summary>
    public int m_nCount;
    /// <summary>
    /// Offset of the first unconsumed packet; ReadEnd moves it forward and Make returns it to 0.
    /// </summary>
    public int m_nHead;
    public int m_nReadPos;

    /// <summary>
    /// Set by BeginWrite to the offset just past the 12-byte header.
    /// </summary>
    private int m_nWriteLengthPos;    
    /// <summary>
    /// Payload bytes counted by the public Write methods since BeginWrite; the three header ints
    /// are not included.
    /// </summary>
    public int m_nWriteCount;
   

    public Cache(int nMax)
    {
        m_Buffer = new byte[nMax];
        m_nMax = nMax;
        m_nCount = 0;
        m_nHead = 0;
        m_nReadPos = 0;
        m_nWriteLengthPos = 0;
        m_nWriteCount = 0;
        
    }
    /// <summary>
    /// Only rewinds the counters; old bytes stay in the buffer until later writes overwrite them.
    /// </summary>
    public void ReSet()
    {
        m_nCount = 0;
        m_nHead = 0;
        m_nReadPos = 0;
        m_nWriteLengthPos = 0;
        m_nWriteCount = 0;
    }
    /// <summary>
    /// Compacts unread data to offset 0. For example, head 20 and count 6 copy bytes 20..25 to
    /// 0..5, zero the old positions and set head to 0. A forward copy works because each source
    /// lies ahead of its target.
    /// </summary>
    public void Make()
    {
        if (m_nCount == 0)
        {
            m_nHead = 0;
            m_nReadPos = 0;
            m_nWriteLengthPos = 0;
            m_nWriteCount = 0;
            return;
        }
        if (m_nHead > 0)
        {
            for (int nIndex = 0; nIndex < m_nCount; nIndex++)
            {
                m_Buffer[nIndex] = m_Buffer[m_nHead + nIndex];
                m_Buffer[m_nHead + nIndex] = 0;
            }
            m_nHead = 0;
        }
    }
    /// <summary>
    /// Appends a 12-byte header holding nLenght, nMainCmd and nSubCmd. It does not clear m_nCount,
    /// so the header follows any bytes already buffered. EndWrite leaves the header as written, so
    /// the length given here is the one that goes out.
    /// </summary>
    public void BeginWrite(int nLenght, int nMainCmd, int nSubCmd)
    {
        m_nWriteCount = 0;
        _WriteInt(nLenght);
        _WriteInt(nMainCmd);
        _WriteInt(nSubCmd);
        m_nWriteLengthPos = m_nCount;
    }

    
    /// <summary>
    /// On overflow it logs an error and returns without writing, and m_nCount stays unchanged.
    /// </summary>
    private void _WriteByte(byte s)
    {
        if (m_nCount + 1 > m_nMax)
        {
            Debug.LogError("写数据超出范围");
            return;
        }
        
        m_Buffer[m_nCount] = s;        
        m_nCount++;
    }
    public void WriteByte(byte s)
    {        
        _WriteByte(s);
        m_nWriteCount+=1;        
    }

    private void _WriteShort(Int16 s)
    {
        if (m_nCount + 4 > m_nMax)
        {
            Debug.LogError("写数据超出范围");
            return;
        }

        byte[] aryShort = new byte[2];
        // On a little-endian host this reverses the bytes, so GetBytes yields big-endian order;
        // for example, 0x0102 becomes 01 02.
        s = IPAddress.HostToNetworkOrder(s);
        aryShort = BitConverter.GetBytes(s);

        for (int i = 0; i < 2; i++)
        {
            m_Buffer[m_nCount] = aryShort[i];
            m_nCount++;
        }
    }
    public void WriteShort(Int16 s)
    {        
        _WriteShort(s);
        m_nWriteCount+=2;        
    }
    private void _WriteInt(int n)
    {
        if (m_nCount + 4 > m_nMax)
        {
            Debug.LogError("写数据超出范围");
            return;
        }

        byte[] aryInt = new byte[4];
        n = IPAddress.HostToNetworkOrder(n);
        aryInt = BitConverter.GetBytes(n);

        for (int i = 0; i < 4; i++)
        {
            m_Buffer[m_nCount] = aryInt[i];
            m_nCount++;
        }
    }
    public void WriteInt(int n)
    {
        _WriteInt(n);
        m_nWriteCount+=4;
    }
    /// <summary>
    /// Writes a 2-byte element count and then len big-endian ints, the layout that ReadIntGroud
    /// reads back. For example, {5,7} with len 2 gives 00 02 00 00 00 05 00 00 00 07.
    /// </summary>
    public void WriteIntArray(int[] array, Int16 len)
    {
        _WriteIntArray(array, len);
        m_nWriteCount += 4 * len;
    }
    private void _WriteIntArray(int[] array, Int16 len)
    {
        if (m_nCount + 4 * len + 2 > m_nMax)
        {
            Debug.LogError("写数据超出范围");
            return;
        }

        WriteShort(len);

        // array must hold at least len elements, or indexing it throws.
        for (int j = 0; j < len; j++)
        {
            int intValue = IPAddress.HostToNetworkOrder(array[j]);
            byte[] aryInt = BitConverter.GetBytes(intValue);

            for (int i = 0; i < 4; i++)
            {
                if (i < aryInt.Length)
                {
                    m_Buffer[m_nCount] = aryInt[i];
                }
                else
                {
                    m_Buffer[m_nCount] = 0;
                }

                m_nCount++;
            }
        }
    }

    //扩大100倍 传输
  
    public void WriteFloatNew(float n)
    {
        // The cast truncates toward zero, so 1.239f becomes 123 and reads back as 1.23.
        int value = (int)(n * 100);
        _WriteInt(value);
        m_nWriteCount += 4;
    }
    private void _WriteLong(long n)
    {
        if (m_nCount + 8 > m_nMax)
        {
            Debug.LogError("写数据超出范围");
            return;
        }
        byte[] aryLong = new byte[8];
        n = IPAddress.HostToNetworkOrder(n);
        aryLong = BitConverter.GetBytes(n);
        for (int i = 0; i < 8; i++)
        {
            m_Buffer[m_nCount] = aryLong[i];
            m_nCount++;
        }
    }
    public void WriteLong(long n)
    {
        _WriteLong(n);
        m_nWriteCount+=8;
    }

    /// <summary>
    /// Writes a 2-byte length and then exactly len bytes of UTF-8: longer text is cut at len bytes
    /// and shorter text is padded with zeros. For example, "ab" with len 4 gives 00 04 61 62 00 00.
    /// </summary>
    private void _WriteString(string str, Int16 len)
    {
        if (m_nCount + len + 2 > m_nMax)
        {
            Debug.LogError("写数据超出范围");
            return;
        }
        WriteShort(len);
        byte[] strAry = Encoding.UTF8.GetBytes(str);
        for (int i = 0; i < len; i++)
        {
            if (i < strAry.Length)
            {
                m_Buffer[m_nCount] = strAry[i];
            }
            else
            {
                m_Buffer[m_nCount] = 0;
            }

            m_nCount++;
        }
    }

    public void WriteString(string str,Int16 len)
    {
        _WriteString(str,len);
        m_nWriteCount += len;
    }

    public void EndWrite()
    {
    }
    /// <summary>
    /// Peeks at the length field at m_nHead without moving m_nReadPos. That length covers the whole
    /// packet, header included: with count 30 and length 24 it returns true. BitConverter.ToInt32
    /// throws if fewer than 4 array bytes remain past m_nHead.
    /// </summary>
    public bool IsPacket()
    {
        Int32 nLength = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(m_Buffer,m_nHead));

        if (m_nCount >= nLength)
        {
            return true;
        }
        else
        {
            return false;
        }

    }
    public void BeginRead(out Int32 nMainCmd, out Int32 nSubCmd, out Int32 nLength)
    {
        // Rewinds to the packet start, so one packet can be parsed again; the wire order is
        // length, main, sub, unlike the order of the out parameters.
        m_nReadPos = m_nHead;
        nLength = ReadInt();
        nMainCmd = ReadInt();
        nSubCmd = ReadInt();
    }

    public byte ReadByte()
    {
        // The limit is the end of the unread window. On overrun the method logs, returns 0 and
        // does not advance, so the caller cannot tell this from a real zero.
        if (m_nReadPos + 1 > m_nHead + m_nCount)
        {
            Debug.Log("m_nReadPos:" + m_nReadPos + "m_nHead:" + m_nHead + "m_nCount:" + m_nCount);
            Debug.LogError("ReadByte读数据过界");

            return 0;
        }
        Byte nReturn = m_Buffer[m_nReadPos];
        m_nReadPos++;
        return nReturn;
    }
    public Int16 ReadShort()
    {
        if (m_nReadPos + 2 > m_nHead + m_nCount)
        {
            
            Debug.Log("m_nReadPos:" + m_nReadPos + "m_nHead:" + m_nHead + "m_nCount:" + m_nCount);
            Debug.LogError("Short读数据过界");
            return 0;
        }
        Int16 nReturn = BitConverter.ToInt16(m_Buffer, m_nReadPos);
        nReturn = IPAddress.NetworkToHostOrder(nReturn);
        m_nReadPos += 2;
        return nReturn;
    }
    public Int64 ReadLong()
    {
        if (m_nReadPos + 8 > m_nHead + m_nCount)
        {
            Debug.Log("m_nReadPos:" + m_nReadPos + "m_nHead:" + m_nHead + "m_nCount:" + m_nCount);
            Debug.LogError("ReadInt读数据过界");
            return 0;
        }
        Int64 nReturn = BitConverter.ToInt64(m_Buffer, m_nReadPos);
        nReturn = IPAddress.NetworkToHostOrder(nReturn);
        m_nReadPos += 8;

        return nReturn;
    }
    public Int32 ReadInt()
    {
        if (m_nReadPos + 4 > m_nHead + m_nCount)
        {
            Debug.Log("m_nReadPos:" + m_nReadPos + "m_nHead:" + m_nHead + "m_nCount:" + m_nCount);
            Debug.LogError("ReadInt读数据过界");
            return 0;
        }
        Int32 nReturn = BitConverter.ToInt32(m_Buffer, m_nReadPos);
        nReturn = IPAddress.NetworkToHostOrder(nReturn);
        m_nReadPos += 4;

        return nReturn;
    }
    public UInt32 ReadUInt()
    {
        if (m_nReadPos + 4 > m_nHead + m_nCount)
        {
            Debug.LogError("ReadUInt读数据过界");
            return 0;
        }
        UInt32 nReturn = BitConverter.ToUInt32(m_Buffer, m_nReadPos);
        // Swapping through an Int32 cast keeps all 32 bits, so 0xFFFFFFFF survives unchanged.
        nReturn = (UInt32)IPAddress.NetworkToHostOrder((Int32)nReturn);
        m_nReadPos += 4;

        return nReturn;
    }
    /// <summary>
    /// Reads the count-prefixed layout from WriteIntArray; a negative count yields an empty array,
    /// and elements past the window come back as 0.
    /// </summary>
    public int[] ReadIntGroud()
    {
        Int16 nArrayLenght = ReadShort();
        if (nArrayLenght < 0)
        {
            Debug.LogError("ReadIntGroud读数据过界==" + "nArrayLenght=" + nArrayLenght);
            return new int[0];
        }
        int[] nReturn = new int[nArrayLenght];
        for (Int32 i = 0; i < nArrayLenght; i++)
        {
            nReturn[i] = ReadInt();
        }

        return nReturn;
    }

    public float ReadFloatNew()
    {
        int value = ReadInt();
        float reValue = value/100.0f;
        return reValue;
    }

    /// <summary>
    /// Reads a 2-byte length and then that many UTF-8 bytes. It returns null on a bad length after
    /// the prefix is already consumed. Zero padding from _WriteString decodes as '\0' characters in
    /// the result.
    /// </summary>
    public string ReadString()
    {
        Int16 nLength = ReadShort();

        if (nLength < 0 || m_nReadPos + nLength > m_nHead + m_nCount)
        {
            Debug.LogError("01ReadString读数据过界==" + "m_nReadPos=" + m_nReadPos + "=nLength=" + nLength + "=m_nHead=" + m_nHead + "=m_nCount=" + m_nCount);
            return null;
        }
        string sReturn = string.Empty;
        sReturn = Encoding.UTF8.GetString(m_Buffer, m_nReadPos, nLength);
        m_nReadPos += nLength;

        return sReturn;
    }

    /// <summary>
    /// Same as the method above, but the caller supplies the width instead of a prefix, for
    /// fixed-size fields.
    /// </summary>
    public string ReadString(Int16 nLength)
    {

        if (nLength < 0 || m_nReadPos + nLength > m_nHead + m_nCount)
        {
            Debug.LogError("02ReadString读数据过界==" + "m_nReadPos=" + m_nReadPos + "=nLength=" + nLength + "=m_nHead=" + m_nHead + "=m_nCount=" + m_nCount);
            return null;
        }
        string sReturn = string.Empty;
        sReturn = Encoding.UTF8.GetString(m_Buffer, m_nReadPos, nLength);
        m_nReadPos += nLength;

        return sReturn;
    }

    /// <summary>
    /// Drops a packet by moving head forward nLength and shrinking count; with head 0, count 30 and
    /// length 24, this leaves head 24 and count 6. m_nReadPos is not consulted, so pass the length
    /// returned by BeginRead and call Make before appending more data.
    /// </summary>
    public void ReadEnd(Int32 nLength)
    {
        m_nHead = m_nHead + nLength;
        m_nCount = m_nCount - nLength;
        Debug.Log("读数据结束 Head = " + m_nHead + " Count = " + m_nCount + " Length = " + nLength);
    }
}
