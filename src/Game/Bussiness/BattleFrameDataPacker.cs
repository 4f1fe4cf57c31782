/*
 * Turns a frame action into bytes and back. Encode writes a four-byte length slot, then the
 * FrameAction tag as an int, then each payload field in the order BattleFrameActionData.Field
 * lists for that tag, and finally goes back to fill in the length slot. Decode copies the bytes
 * into a shared stream, skips the length, reads the tag, and Read creates the class
 * FrameActionClass maps that tag to before reading the same field list in the same order. The
 * field list alone defines the layout, so reordering an entry changes how existing bytes decode.
 * All state lives in static streams shared by every call.
 */
using System.Collections.Generic;
using System;
using Game.BussinessData;
using Game.Logic;
using System.Linq;
using System.IO;
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
    public class BattleFrameDataPacker
    {
        private static Dictionary<BattleDefine.BinaryType, Action<object>> writer;
        private static Dictionary<BattleDefine.BinaryType, Action<object>> reader;
        private static readonly MemoryStream readByteArray;
        private static MemoryStream writeByteArray;

        static BattleFrameDataPacker()
        {
            readByteArray = new MemoryStream();
        }

        private static void InitReader()
        {
        }

        private static void InitWriter()
        {

        }

        public static byte[] Encode(BattleBaseFrameAction data)
        {
            var action = BattleFrameActionData.Field[data.frameAction];
            if (writeByteArray != null)
            {
                writeByteArray = null;
            }
            // Every call starts a new stream, so the returned array holds only this action's
            // bytes.
            writeByteArray = new MemoryStream();
            //先写入一个长度字段，等组包完成后，覆写一次这个长度
            WriteInt(0);
            //写入FrameAction
            WriteInt((int)data.frameAction);
            Write(data, action);

            
            // The end position is saved before seeking back to offset 0 to overwrite the length
            // slot, then restored. ToArray returns the whole buffer whatever the position.
            var tempPos = writeByteArray.Position;

            var dataLength = writeByteArray.Position - 1 - sizeof(int);

            //写入写入长度
            writeByteArray.Seek(0, SeekOrigin.Begin);
            WriteInt((int)dataLength);

            writeByteArray.Seek(tempPos, SeekOrigin.Begin);

            return writeByteArray.ToArray();
        }

        public static BattleBaseFrameAction Decode(byte[] data)
        {
            // One static stream is reused by every Decode: it is rewound, written from offset 0
            // with the new bytes, and rewound again so reading starts at the length prefix.
            readByteArray.Seek(0, SeekOrigin.Begin);
            readByteArray.Write(data, 0, data.Length);
            readByteArray.Seek(0, SeekOrigin.Begin);
            //读取一次length
            ReadInt();
            var frameAction = ReadInt();
            return Read(frameAction);
        }

        /// <summary>
        /// Each value is fetched by field name and unboxed to the exact type for its BinaryType.
        /// BinaryType values other than these four are skipped, and Read skips them the same way,
        /// which keeps both sides aligned.
        /// </summary>
        private static void Write(BattleBaseFrameAction data, List<FrameActionElement> fields)
        {
            foreach (var field in fields)
            {
                switch (field.type)
                {
                    case BinaryType.Boolean:
                        WriteBool((bool)data.GetValue(field.name));
                        break;
                    case BinaryType.Integer:
                        WriteInt((int)data.GetValue(field.name));
                        break;
                    case BinaryType.Float:
                        WriteFloat((float)data.GetValue(field.name));
                        break;
                    case BinaryType.String:
                        WriteString((string)data.GetValue(field.name));
                        break;
                }
            }
        }

        private static BattleBaseFrameAction Read(int frameAction)
        {
            Type classType;
            AssertExUtils.IsTrue(BattleDefine.FrameActionClass.TryGetValue((BattleDefine.FrameAction)frameAction, out classType), "无法根据[{0}]找到对应的BattleBaseFrameAction", frameAction);
            // Payload values from the field list are assigned to this new instance. Any field not
            // in the list keeps whatever value the instance was created with.
            var result = (BattleBaseFrameAction)ClassUtils.CreateInstance(classType);
            var action = BattleFrameActionData.Field[(BattleDefine.FrameAction)frameAction];
            foreach (var field in action)
            {
                switch (field.type)
                {
                    case BinaryType.Boolean:
                        {
                            result.SetValue(classType, field.name, ReadBool());
                            break;
                        }
                    case BinaryType.Integer:
                        result.SetValue(classType, field.name,ReadInt());
                        break;
                    case BinaryType.Float:
                        result.SetValue(classType, field.name, ReadFloat());
                        break;
                    case BinaryType.String:
                        result.SetValue(classType, field.name, ReadString());
                        break;
                }
            }
            return result;
        }

        private static void WriteBool(bool v)
        {
            // BitConverter uses the machine's byte order. A bool takes one byte, and an int or
            // float takes four; for example, WriteInt(5) on a little-endian machine writes 05 00
            // 00 00.
            var b = BitConverter.GetBytes(v);
            writeBuf(b);
        }

        private static void WriteInt(int v)
        {
            var b = BitConverter.GetBytes(v);
            writeBuf(b);
        }

        private static void WriteFloat(float v)
        {
            var b = BitConverter.GetBytes(v);
            writeBuf(b);
        }

        private static void WriteString(string v)
        {
            // The count is in UTF-8 bytes, not characters. A two-letter ASCII string writes a
            // count of 2 and then 2 bytes, 4 bytes in all, while each non-ASCII character takes
            // more than one byte.
            var b = System.Text.Encoding.UTF8.GetBytes(v);
            WriteUShort((ushort)b.Length);
            writeBuf(b);
        }

        private static void WriteUShort(ushort v)
        {
            var b = BitConverter.GetBytes(v);
            writeBuf(b);
        }

        private static void WriteTable()
        {

        }

        private static bool ReadBool()
        {
            // CanRead says whether the stream is open for reading, not whether bytes remain.
            if (readByteArray.CanRead)
            {
                var b = readBuf(sizeof(bool));
                return BitConverter.ToBoolean(b, 0);
            }
            return false;
          
        }

        private static ushort ReadUShort()
        {
            var b = readBuf(sizeof(ushort));
            return BitConverter.ToUInt16(b, 0);
        }

        private static int ReadInt()
        {
            var b = readBuf(sizeof(int));
            return BitConverter.ToInt32(b, 0);
        }

        private static float ReadFloat()
        {
            var b = readBuf(sizeof(float));
            return BitConverter.ToSingle(b, 0);
        }

        private static string ReadString()
        {
            if (readByteArray.CanRead)
            {
                var length = ReadUShort();
                // A zero count returns an empty string without reading further, which matches what
                // WriteString("") writes.
                if (length == 0)
                {
                   return "";
                }
                if (readByteArray.CanRead)
                {
                    var b = readBuf(length);
                    return System.Text.Encoding.UTF8.GetString(b);
                }
            }
            return "";
        }

        private static void ReadTable()
        {

        }

        private static byte[] readBuf(int length)
        {
            var bytes = new byte[length];
            // MemoryStream.Read returns fewer bytes at the end of the stream, and the unread tail
            // of the array stays 0.
            readByteArray.Read(bytes, 0, bytes.Length);
                
            return bytes;
        }

        private static void writeBuf(byte[] data)
        {
            for (var i = 0; i < data.Length; i++)
            {
                writeByteArray.WriteByte(data[i]);
            }

        }

        bool IsDictKeyType()
        {
            return true;
        }

    }
}
