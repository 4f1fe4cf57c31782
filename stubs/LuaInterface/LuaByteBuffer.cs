// Stand-in for ToLua's LuaByteBuffer: bytes that go to Lua as a string.
namespace LuaInterface
{
    public struct LuaByteBuffer
    {
        public byte[] buffer;
        public int Length => buffer == null ? 0 : buffer.Length;

        public LuaByteBuffer(byte[] buf) { buffer = buf; }
    }
}
