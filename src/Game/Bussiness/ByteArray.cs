/*
 * Growable in-memory byte buffer over a MemoryStream with typed reads and writes for booleans,
 * integers, floats, chars and UTF-8 strings. Reads and writes share the stream's single position:
 * writes overwrite or extend at that position, so after writing, a caller sets the position back
 * with setPos before reading the same bytes. Multi-byte values go through BitConverter and so use
 * the machine's byte order; the endian string is only stored and returned and changes no
 * conversion. OnReset empties the buffer for reuse.
 */
using System;
using System.IO;
using System.Text;

namespace Game.Bussiness
{
    public class ByteArray
    {
        /// <summary>
        /// Separate from the stream position: writeRawByte pads with zeros up to it and
        /// _checkAvailable compares against it, while getPos and setPos use the stream's Position.
        /// </summary>
        private long pos;
        private MemoryStream buf;
        public static readonly string poolKey = "byte_array";

        private string endian;
        private static string ENDIAN_LITTLE = "ENDIAN_LITTLE";
        private static string ENDIAN_BIG = "ENDIAN_BIG";
        /// <summary>
        /// Each byte is written in the given radix without padding and followed by the separator,
        /// so bytes 0x0A, 0xFF give "a ff " with a trailing space. Convert.ToString accepts only
        /// radix 2, 8, 10 or 16.
        /// </summary>
        public string toString(int radix = 16, string separator = " ") {
            byte[] b = this.buf.ToArray();
            StringBuilder strHex = new StringBuilder();
            foreach (byte chr in b)
            {
                strHex.Append(Convert.ToString(chr, radix) + separator);
            }

            return strHex.ToString();
        }

        public string toStringOffset(int beginIndex, int endIndex, int radix, string separator) {
            byte[] b = this.buf.ToArray();
            StringBuilder strHex = new StringBuilder();

            // The end index is clamped to the buffer length; a beginIndex past it returns null and
            // one equal to it returns an empty string. With 4 bytes, (1, 10, ...) formats bytes 1
            // to 3.
            int len = buf.Length < endIndex ? (int) buf.Length : endIndex;
            if (beginIndex > len) return null;

            for (int i = beginIndex; i < len; ++i) {
                strHex.Append(Convert.ToString(b[i], radix) + separator);
            }

            return strHex.ToString();
        }

        public ByteArray()
        {
            endian = ENDIAN_LITTLE;
            this.buf = new MemoryStream();
            this.pos = 0;
        }

        public long getLen()
        {
            return this.buf.Length;
        }

        public long getAvailable()
        {
            // Bytes left to read from the current position.
            return this.buf.Length - this.buf.Position;
        }

        public long getPos()
        {
            return this.buf.Position;
        }

        public void setPos(long pos) {
            this.buf.Position = pos;
        }

        public string getEndian()
        {
            return this.endian;
        }

        public void setEndian(string endian)
        {
            this.endian = endian;
        }

        public string getBytes(int offset, int length)
        {
            // Returns null only when length exceeds the buffer length; otherwise the whole buffer
            // is formatted as two-digit hex bytes separated by spaces, e.g. "0A FF".
            if (length > this.buf.Length)
            {
                return null;
            }

            return BitConverter.ToString(this.buf.ToArray()).Replace("-", " ");
        }

        public byte[] getPack(int offset = 0, int length = 0)
        {
            // length is an end index, not a count: 0 means the buffer length, and bytes
            // offset..length-1 are copied. A 10-byte buffer gives 8 bytes for getPack(2) and 3
            // bytes for getPack(2, 5); the stream position does not move.
            length = length == 0 ? (int)this.buf.Length : length;
            byte[] result = new byte[length - offset];
            byte[] p = buf.ToArray();
            int j = 0;
            for (int i = offset; i < length; i++)
            {
                result[j++] = p[i];
            }

            return result;
        }

        public void rawPack() { }

        public void rawUnpack() { }

        //===============R/W=================

        /**
         * 读一个boolean
         */
        public bool readBool()
        {
            // Any nonzero byte reads as true.
            byte[] temp = this.readBuf(1);
            return BitConverter.ToBoolean(temp, 0);
        }

        /**
         * 写入boolean
         */
        public void writeBool(bool val)
        {
            byte[] b = BitConverter.GetBytes(val);
            this.writeBuf(b);
        }

        /**
         * 读取一个double
         */
        public Double readDouble()
        {
            byte[] temp = this.readBuf(8);
            return BitConverter.ToDouble(temp, 0);
        }

        /**
         * 写入一个double
         */
        public void writeDouble(double val)
        {
            byte[] b = BitConverter.GetBytes(val);
            this.writeBuf(b);
        }

        /**
         * 读取一个float
         */
        public Single readFloat()
        {
            byte[] temp = this.readBuf(4);
            return BitConverter.ToSingle(temp, 0);
        }

        /**
         * 写入一个Float
         */
        public void writeFloat(float val)
        {
            byte[] b = BitConverter.GetBytes(val);
            this.writeBuf(b);
        }

        //读取8位整型(-128 ~ 127)
        public sbyte readInt8()
        {
            // ReadByte gives -1 at the end of the stream, which masks and casts to -1 here;
            // readUInt8 and readUByte turn the same case into 255.
            int value = this.buf.ReadByte();
            return (sbyte)(value & 0xFF);
        }

        /**
         * 读取一个32位整形(-2147483648 ~ 2147483647)
         */
        public int readInt()
        {
            byte[] temp = this.readBuf(4);
            return BitConverter.ToInt32(temp, 0);
        }

        /**
         * 写入一个32位整数
         */
        public void writeInt(int val)
        {
            byte[] b = BitConverter.GetBytes(val);
            this.writeBuf(b);
        }

        public byte readUInt8()
        {
            int value = this.buf.ReadByte();
            return (byte)value;
        }

        /**
         * 读取一个无符号整型(0 ~4294967295)
         */
        public UInt32 readUInt()
        {
            byte[] temp = this.readBuf(4);
            return BitConverter.ToUInt32(temp, 0);
        }

        /**
         * 写入一个无符号整型
         */
        public void writeUint(UInt32 val)
        {
            byte[] b = BitConverter.GetBytes(val);
            this.writeBuf(b);
        }

        //读取16位整型(-32768 ~ 32767)
        public Int16 readShort()
        {
            byte[] temp = this.readBuf(2);
            return BitConverter.ToInt16(temp, 0);
        }

        //写入一个短整型
        public void writeShort(Int16 val)
        {
            byte[] b = BitConverter.GetBytes(val);
            this.writeBuf(b);
        }

        public ushort readUShort()
        {
            byte[] temp = this.readBuf(2);
            return BitConverter.ToUInt16(temp, 0);
        }

        public void writeUShort(ushort val)
        {
            byte[] b = BitConverter.GetBytes(val);
            this.writeBuf(b);
        }

        public Int64 readLong()
        {
            byte[] temp = this.readBuf(8);
            return BitConverter.ToInt64(temp, 0);
        }

        public void writeLong(Int64 val) {
            byte[] b = BitConverter.GetBytes(val);
            this.writeBuf(b);
        }

        public UInt64 readULong()
        {
            byte[] temp = this.readBuf(8);
            return BitConverter.ToUInt64(temp, 0);
        }

        public void writeULong(UInt64 val) {
            byte[] b = BitConverter.GetBytes(val);
            this.writeBuf(b);
        }

        //读取8位无符号整型(0 ~255)
        public byte readUByte()
        {
            int value = this.buf.ReadByte();
            return (byte)value;
        }

        //写入一个8位无符号整型
        public void writeUByte(byte val)
        {
            this.writeRawByte(val);
        }

        //读取一个字符串
        public string readString(int length)
        {
            // A length of 0 returns an empty string without touching the stream; otherwise length
            // is a UTF-8 byte count, not a character count.
            if (length == 0)
            {
                return "";
            }
            byte[] temp = this.readBuf(length);
            return Encoding.UTF8.GetString(temp);
        }

        //写入一个字符串
        public void writeString(string val)
        {
            // No length is written, so the reader must know the byte count separately;
            // writeStringUShort adds a prefix for that.
            byte[] b = Encoding.UTF8.GetBytes(val);
            this.writeBuf(b);
        }

        //读取0~65535字符串
        public string readStringUShort()
        {
            int length = this.readUShort();
            if (length == 0)
            {
                return "";
            }

            byte[] temp = this.readBuf(length);
            return Encoding.UTF8.GetString(temp);
        }

        //写入0~65535字符串
        public void writeStringUShort(string val)
        {
            byte[] b = Encoding.UTF8.GetBytes(val);
            // The prefix is the UTF-8 byte count, e.g. "中" writes 3. Strings must encode to at
            // most 65535 bytes for the prefix to match the payload.
            UInt16 length = (UInt16)b.Length;
            this.writeUShort(length);
            this.writeBuf(b);
        }

        //讲buf中部分作为新的 ByteArray
        public void readBytes(ByteArray bytes, int offset, int length)
        {
            // Copying starts at this buffer's current position and consumes what it reads; length
            // 0 or more than remains means all remaining bytes, and the loop runs length times.
            int total = (int)this.buf.Length;
            int available = (int)(total - this.buf.Position);
            if (offset >= total) offset = 0;
            if ((length == 0) || (length > available)) length = available;
            for (int i = offset; i < offset + length; i++)
            {
                bytes.writeRawByte(this.readRawByte());
            }
        }

        //将传入的 ByteArray 中部分追加到自己 buf上
        public void writeBytes(ByteArray bytes, int offset, int length)
        {
            int total = (int)bytes.getLen();
            // Nothing is appended while the source buffer is empty. available and the offset check
            // are computed from bytes.
            if (total == 0)
            {
                return;
            }

            int available = (int)(total - bytes.getPos());
            if (offset >= total) offset = 0;
            if ((length == 0) || (length > available)) length = available;

            // The source position is saved and restored after the copy, so the source is not
            // consumed. A 10-byte source at position 4 with length 0 appends its last 6 bytes and
            // stays at position 4.
            long p = bytes.getPos();
            for (int i = offset; i < offset + length; i++)
            {
                this.writeRawByte(bytes.readRawByte());
            }

            bytes.setPos(p);
        }

        //读取一个字符
        public char readChar()
        {
            // Two bytes, one UTF-16 code unit.
            byte[] temp = this.readBuf(2);
            return BitConverter.ToChar(temp, 0);
        }

        //写入一个字符
        public void writeChar(char val)
        {
            byte[] b = BitConverter.GetBytes(val);
            this.writeBuf(b);
        }

        public sbyte readSbyte()
        {
            byte val = this.readRawByte();
            // Two's-complement mapping: 0xFF reads as -1 and 0x80 as -128.
            if (val > 127)
            {
                return (sbyte)(val - 256);
            }

            return (sbyte)(val);
        }

        public void writeSbyte(sbyte val)
        {
            byte v = (byte)val;
            // -1 is stored as 255 and -128 as 128.
            if (val < 0) {
                v = (byte) (val + 256);
            }
            this.writeRawByte(v);
        }

        public byte readRawByte()
        {
            // Throws when pos lies past the end of the buffer; at the end of the stream ReadByte
            // gives -1, which becomes 255.
            this._checkAvailable();
            int value = this.buf.ReadByte();
            return (byte)(value & 0xFF);
        }

        public void writeRawByte(byte val)
        {
            // When pos lies beyond the current length, zeros are written first to fill the gap;
            // the byte then goes to the stream's own current position.
            if (this.pos > this.buf.Length)
            {
                //用0填补空位
                for (long p = this.buf.Length; p < this.pos; p++)
                {
                    this.buf.WriteByte(0);
                }
            }
            this.buf.WriteByte(val);
        }

        //读取系列字符
        public byte[] readBuf(int length)
        {
            byte[] temp = new byte[length];
            long p = this.buf.Position;
            // Read may return fewer bytes near the end; the missing bytes stay 0, so readInt with
            // two bytes left builds its value from those two bytes and two zeros. The position
            // advances only by what was read.
            this.buf.Read(temp, 0, temp.Length);
            return temp;
        }

        //写入系列字符
        public void writeBuf(byte[] data)
        {
            // Writes at the current position, overwriting existing bytes there and growing the
            // stream past its end.
            for (int i = 0; i < data.Length; i++)
            {
                this.buf.WriteByte(data[i]);
            }
        }

        private void _checkAvailable()
        {
            if (this.buf.Length < this.pos)
            {
                throw new System.Exception("长度异常");
            }
        }

        public void OnReset()
        {
            // Rewinds and empties the stream, so later writes start from an empty buffer.
            this.buf.Position = 0;
            // The endian setting and the pos field keep their values.
            this.buf.SetLength(0);
        }
    }
}
