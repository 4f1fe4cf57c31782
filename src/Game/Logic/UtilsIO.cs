/*
 * Thin static wrappers that pass each path straight to the matching System.IO.File call with no
 * checks of their own, so any exception File throws reaches the caller unchanged.
 */
using System.IO;

namespace Game.Logic
{
    /// <summary>
    /// File access for the game's own files (tables, dumps), in UTF-8.
    /// </summary>
    public static class UtilsIO
    {
        public static bool Exists(string path)
        {
            return File.Exists(path);
        }

        public static string ReadAllText(string path)
        {
            return File.ReadAllText(path);
        }

        public static void WriteAllText(string path, string contents)
        {
            File.WriteAllText(path, contents);
        }

        public static void AppendAllText(string path, string contents)
        {
            File.AppendAllText(path, contents);
        }

        /// <summary>
        /// File.Delete treats a path with no file as nothing to do, but a path whose directory does
        /// not exist still throws.
        /// </summary>
        public static void Delete(string path)
        {
            File.Delete(path);
        }
    }
}
