// TcpManager names the buffers without a using line; this makes Game.Net visible to every file of the game.
global using Game.Net;
using System;
using System.IO;

namespace Game.Net
{
    /// <summary>
    /// 把消息打成一帧：4 字节长度，然后是消息的字节。
    /// </summary>
    public class NetBufferWriter
    {
        private MemoryStream stream = new MemoryStream();

        public void WriteBytes(byte[] bytes)
        {
            stream.Write(BitConverter.GetBytes(bytes.Length), 0, 4);
            stream.Write(bytes, 0, bytes.Length);
        }

        public byte[] Finish()
        {
            return stream.ToArray();
        }
    }

    /// <summary>
    /// 从收到的缓冲区里按帧读回消息。
    /// </summary>
    public class NetBufferReader
    {
        private byte[] buffer;
        private int position = 0;

        public NetBufferReader(byte[] buffer)
        {
            this.buffer = buffer;
        }

        public int Position { get { return position; } }

        /// <summary>
        /// 缓冲区里有 count 个字节时，下一帧是否已经收全。
        /// </summary>
        public bool HasFrame(int count)
        {
            return count - position >= 4 && count - position - 4 >= BitConverter.ToInt32(buffer, position);
        }

        public byte[] ReadBytes()
        {
            int length = BitConverter.ToInt32(buffer, position);
            byte[] bytes = new byte[length];
            Array.Copy(buffer, position + 4, bytes, 0, length);
            position += 4 + length;
            return bytes;
        }
    }
}
