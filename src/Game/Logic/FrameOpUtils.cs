/*
 * Keeps recorded battle frames in a local binary file and reads them back. The file starts with a
 * 12-byte header: an 8-byte resource version at offset 0 and a 4-byte frame count at offset 8.
 * Frame records follow, each written as frame number, op count, then one length-prefixed byte
 * block per op. Values are little-endian, so BinaryReader reads them back directly.
 * MakesureLocalFrameFile must create the file first, since saving and count updates return
 * silently when it is absent.
 */
using Game.Bussiness;
using LuaInterface;
using UnityEngine;

namespace Game.Logic
{
	[CustomLuaClass]
	public class FrameOpUtils
	{
		static string frameFile = PathContext.LocalResPath + "/localFrameOp.bin";


		static GameContext ctx = GameContext.GetInstance();

		private FrameOpUtils()
		{
		}

		/// <summary>
		/// Writes the low byte first, so 0x01020304 becomes the bytes 04 03 02 01, the order
		/// BinaryReader.ReadInt32 expects.
		/// </summary>
		static void WriteInt(System.IO.FileStream fs, int value)
		{
			byte[] bytes = new byte[4];

			byte index = 0;

			bytes[index++] = (byte) (value);
			bytes[index++] = (byte) (value >> 8);
			bytes[index++] = (byte) (value >> 16);
			bytes[index++] = (byte) (value >> 24);

			
			fs.Write(bytes, 0, 4);
		}

		/// <summary>
		/// Same little-endian order over 8 bytes, read back by ReadInt64 or ReadUInt64.
		/// </summary>
		static void WriteLong(System.IO.FileStream fs, long value)
		{
			byte[] bytes = new byte[8];

			byte index = 0;

			bytes[index++] = (byte) (value);
			bytes[index++] = (byte) (value >> 8);
			bytes[index++] = (byte) (value >> 16);
			bytes[index++] = (byte) (value >> 24);
			bytes[index++] = (byte) (value >> 32);
			bytes[index++] = (byte) (value >> 40);
			bytes[index++] = (byte) (value >> 48);
			bytes[index++] = (byte) (value >> 56);


			fs.Write(bytes, 0, 8);
		}

		/// <summary>
		/// Writes only the header when the file is missing: the current ResVersion and a count of
		/// 0, 12 bytes in all, and leaves an existing file untouched.
		/// </summary>
		public static void MakesureLocalFrameFile()
		{
			if (! IsExistsLocalFrameFile())
			{
				using (var fs = new System.IO.FileStream(frameFile,
				                                          System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite,
				                                          System.IO.FileShare.Read, 4096*5, System.IO.FileOptions.RandomAccess))
				{
					int count = 0;
					fs.Seek(0, System.IO.SeekOrigin.Begin);
					WriteLong(fs, ctx.ResVersion);
					WriteInt(fs, count);

					fs.Flush();

					fs.Close();
				}
			}
		}

		public static void DeleteLocalFrameFile()
		{
			if (IsExistsLocalFrameFile())
			{
				System.IO.File.Delete(frameFile);
			}
		}

		public static bool IsExistsLocalFrameFile()
		{
			return System.IO.File.Exists(frameFile);
		}

		public static void SetTotalFrameCount(int totalFrame)
		{
			if (! IsExistsLocalFrameFile())
			{
				return;
			}
			// Offset 8 skips the 8-byte version, so only the 4-byte count is overwritten.
			using (var fs = new System.IO.FileStream(frameFile,
			                                          System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite,
			                                          System.IO.FileShare.Read, 4096*5, System.IO.FileOptions.RandomAccess))
			{
				fs.Seek(8, System.IO.SeekOrigin.Begin);
				WriteInt(fs, totalFrame);
				fs.Flush();
				fs.Close();
			}
		}

		public static void SaveLocalFrame(int totalFrame, int currentFrame, int opCount, BattleFrameOp[] aryOpBinary)
		{
			if (! IsExistsLocalFrameFile())
			{
				return;
			}

			using (var fs = new System.IO.FileStream(frameFile,
			                                          System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite,
			                                          System.IO.FileShare.Read, 4096*5, System.IO.FileOptions.RandomAccess))
			{
				// Seeking to the end appends after earlier frames without rewriting them.
				fs.Seek(0, System.IO.SeekOrigin.End);
				//总是在文件的尾部写新的帧数据
				WriteInt(fs, currentFrame);
				WriteInt(fs, opCount);

				if (opCount > 0)
				{
					// Each op is stored as a 4-byte length and then its raw bytes, matching the
					// reader's ReadInt32 then ReadBytes.
					for (int i = 0; i < aryOpBinary.Length; i++)
					{
						byte[] bytes = aryOpBinary[i].bytes;
						WriteInt(fs, bytes.Length);
						fs.Write(bytes, 0, bytes.Length);
					}
				}

				// The header count is rewritten after the append, so the count the reader uses is
				// the totalFrame passed in by the caller.
				fs.Seek(8, System.IO.SeekOrigin.Begin);
				WriteInt(fs, totalFrame);

				fs.Flush();

				fs.Close();
			}
		}

		/// <summary>
		/// 读取本地缓存帧
		/// </summary>
		public static BattleFrame[] ReadAllLocalFrame(out int totalFrame)
		{
			BattleFrame[] frames = null;
			totalFrame = 0;
			if (! IsExistsLocalFrameFile())
			{
				return null;
			}

			using (var fs = new System.IO.FileStream(frameFile,
			                                          System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
			{
				using (var reader = new System.IO.BinaryReader(fs))
				{
					// Read only to move past the 8 version bytes; the value is not used here.
					ulong version = reader.ReadUInt64();
					totalFrame = reader.ReadInt32();
					// The header count decides how many frame records are parsed, e.g. a count of
					// 3 reads three frame-number/op-count groups.
					frames = new BattleFrame[totalFrame];
					for (int iFrame = 0; iFrame < totalFrame; iFrame++)
					{
						BattleFrame frame = new BattleFrame();
						frame.frame = reader.ReadInt32();
						frame.opCount = reader.ReadInt32();
						frame.frameOps = new BattleFrameOp[frame.opCount];
						for (int i = 0; i < frame.opCount; i++)
						{
							var length = reader.ReadInt32();
							var bytes = reader.ReadBytes(length);

							var op = new BattleFrameOp();
							op.bytes = bytes;
							frame.frameOps[i] = op;
						}
						frames[iFrame] = frame;
					}
					
					fs.Close();
					reader.Close();
				}
			}

			return frames;
		}

		/// <summary>
		/// Compares the version stored in the file's first 8 bytes with the current ResVersion;
		/// when the file is absent the local version stays 0 and that is compared instead.
		/// </summary>
		public static bool IsMatchResVersion()
		{
			long version = 0;
			if (IsExistsLocalFrameFile())
			{
				using (var fs = new System.IO.FileStream(frameFile,
				                                          System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
				{
					using (var reader = new System.IO.BinaryReader(fs))
					{
						version = reader.ReadInt64();
					}
				}
			}
			Debug.LogFormat("version {0} {1}", version, ctx.ResVersion);
			return version == ctx.ResVersion;
		}
		
		/// <summary>
		/// Writes two ints at offset 0, which covers the same 8 bytes as the version header;
		/// TestRead logs those two values back.
		/// </summary>
		public static void TestWrite()
		{
			using (var fs = new System.IO.FileStream(frameFile,
			                                          System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite,
			                                          System.IO.FileShare.Read, 4096*5, System.IO.FileOptions.RandomAccess))
			{
				fs.Seek(0, System.IO.SeekOrigin.Begin);
				WriteInt(fs, 123);
				WriteInt(fs, 234);
				fs.Flush();
				fs.Close();
			}
		}
		
		public static void TestRead()
		{
			using (var fs = new System.IO.FileStream(frameFile,
			                                          System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite))
			{
				using (var reader = new System.IO.BinaryReader(fs))
				{
					int val1 = reader.ReadInt32();
					int val2 = reader.ReadInt32();
					Debug.LogErrorFormat("v1[{0}], v2[{1}]", val1, val2);
				}
			}
		}

	}
}
