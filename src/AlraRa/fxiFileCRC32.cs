using System;
using System.IO;

namespace AlraRa
{
    /// <summary>
    /// CRC-32 (the reflected polynomial 0xEDB88320 of zip and Ethernet) of a file.
    /// </summary>
    internal class fxiFileCRC32 : IDisposable
    {
        private uint[] crcTable;

        public fxiFileCRC32()
        {
            crcTable = new uint[256];
            for (uint n = 0; n < 256; n++) {
                uint c = n;
                for (int k = 0; k < 8; k++) {
                    c = ((c & 1) != 0) ? (0xEDB88320 ^ (c >> 1)) : (c >> 1);
                }
                crcTable[n] = c;
            }
        }

        /// <summary>
        /// Sets crc to the CRC-32 of the file; false, with crc 0, when the file can't be read.
        /// </summary>
        public bool FileCRC(String path, ref uint crc)
        {
            byte[] buffer = new byte[4096];
            uint c = 0xFFFFFFFF;
            int n;

            crc = 0;
            try {
                using (FileStream file = File.OpenRead(path)) {
                    while ((n = file.Read(buffer, 0, buffer.Length)) > 0) {
                        for (int i = 0; i < n; i++) {
                            c = crcTable[(c ^ buffer[i]) & 0xFF] ^ (c >> 8);
                        }
                    }
                }
            } catch (SystemException e) {
                Module1.fxiDebug("fxiFileCRC32) " + e.Message);
                return (false);
            }
            crc = c ^ 0xFFFFFFFF;
            return (true);
        }

        public void Dispose()
        {
            crcTable = null;
        }
    }
}
