using System.IO;
using System.IO.Compression;

namespace DraviTix.Classes.Conversions
{
    internal static class MyZip
    {
        /// <summary>
        /// A zip holding one entry with this text.
        /// </summary>
        public static byte[] Create(string _entryName, string _content)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(memory, ZipArchiveMode.Create, true))
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry(_entryName).Open()))
                {
                    writer.Write(_content);
                }
                return memory.ToArray();
            }
        }
    }
}
