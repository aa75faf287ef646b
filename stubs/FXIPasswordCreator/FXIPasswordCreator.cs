// Stand-in for FXIPasswordCreator.exe, the vendor's tool that writes password.txt for the library.
// The library loads this assembly to deserialize password.txt: fxiUserPass is the file's record and
// fxiEncryption the cipher of its fields (AES from the framework, with a key of this stand-in's own).
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;

namespace AlraRa
{
    [Serializable]
    public class fxiUserPass
    {
        public String encuser;
        public String encpass;
    }

    public static class fxiEncryption
    {
        private static readonly byte[] salt = Encoding.ASCII.GetBytes("FXIPasswordCreator");

        private static SymmetricAlgorithm CreateCipher()
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes("FXI password.txt", salt, 1000)) {
                aes.Key = derive.GetBytes(32);
                aes.IV = derive.GetBytes(16);
            }
            return aes;
        }

        public static String EncryptString(String text)
        {
            using (SymmetricAlgorithm aes = CreateCipher())
            using (ICryptoTransform encryptor = aes.CreateEncryptor()) {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public static String DecryptString(String text)
        {
            using (SymmetricAlgorithm aes = CreateCipher())
            using (ICryptoTransform decryptor = aes.CreateDecryptor()) {
                byte[] cipher = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }
    }

    public static class FXIPasswordCreator
    {
        /// <summary>
        /// FXIPasswordCreator USER PASSWORD [FOLDER]: writes FOLDER/password.txt (FOLDER: the current one).
        /// </summary>
        public static int Main(String[] args)
        {
            if (args.Length < 2) {
                Console.Error.WriteLine("usage: FXIPasswordCreator USER PASSWORD [FOLDER]");
                return 2;
            }
            String file = Path.Combine(args.Length > 2 ? args[2] : ".", "password.txt");
            fxiUserPass userpass = new fxiUserPass();
            userpass.encuser = fxiEncryption.EncryptString(args[0]);
            userpass.encpass = fxiEncryption.EncryptString(args[1]);
            using (FileStream stream = File.Create(file)) {
                new BinaryFormatter().Serialize(stream, userpass);
            }
            Console.WriteLine("Wrote " + file);
            return 0;
        }
    }
}
