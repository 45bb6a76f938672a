using System.IO;

namespace DeckedWpf {
    /// <summary>
    /// Writes a whole file or nothing: the text goes to a file beside it, which then replaces it.
    /// </summary>
    public static class AtomicFile {
        public static void WriteAllText(string path, string text) {
            string tmp = path + ".tmp";
            File.WriteAllText(tmp, text);
            File.Move(tmp, path, true);
        }

        /// <summary>
        /// Throws when the file is missing, as File.ReadAllText does.
        /// </summary>
        public static string ReadAllText(string path) {
            return File.ReadAllText(path);
        }
    }
}
