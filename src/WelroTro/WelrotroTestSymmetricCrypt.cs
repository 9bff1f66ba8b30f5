/*
 * Sample routines built on the GTX crypt classes. EncryptCryptString and DecryptCryptString run
 * DES through WelrotroGTXSymmetricCrypt with the static default key and IV. TestCryptString and
 * TestCryptFile are console tests that read their choices with Console.ReadLine, and the file test
 * writes Encrypted.txt and Decrypted.txt in the working directory. Encode and Decode call
 * DESCryptoServiceProvider directly with the ASCII bytes of KEY_64 and IV_64 and carry the
 * ciphertext as Base64 text. The two pairs take their key and IV from different fields, so text
 * from one pair is decoded with its own partner.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace WelroTro
{
    public class WelrotroTestSymmetricCrypt
    {
        /// <summary>
        /// readonly fixes only the reference, so writing into this array changes the key for every
        /// later call.
        /// </summary>
        public static readonly byte[] Default_DES_Key = new byte[]
        {
            0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08
        };
        public static readonly byte[] Default_DES_IV = new byte[]
        {
            0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08
        };

        //BASE64密钥 长度不可少于8位，可以更长。
        private const string KEY_64 = "CHANGEME";
        //BASE64向量 长度不可少于8位，可以更长。
        private const string IV_64 = "CHANGEME";

        #region Algorithm test
        /// <summary>
        /// Holds non-ASCII text and a CRLF, so the round trip also checks UTF-8 encoding and line
        /// breaks.
        /// </summary>
        static readonly string _plainText1 = "这是明文。This is a \r\n test plain Text!";

        private static void UseDemo()
        {
            WelrotroLog.Debug("Select test type (Default is O): 0: string encryption/decryption, otherwise, test file encryption/decryption");
        }

        #region Encrypt/Decrypt without CryptoStream

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="encryptString"></param>
        public static byte[] EncryptCryptString(string encryptString)
        {
            //Key：DES算法的密钥
            //IV：DES算法的初始化向量
            ICryptoTransform encryptor = WelrotroGTXSymmetricCrypt.CreateCryptoTransform(WelrotroGTXKeyManager.SymmetricAlgTypes.DES, Default_DES_Key, Default_DES_IV, true);
            // Returns null when the transform or the encryption fails.
            byte[] encryptedText = WelrotroGTXSymmetricCrypt.Encrypt(encryptString, encryptor);
            return encryptedText;
        }
        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="decryptString"></param>
        public static string DecryptCryptString(byte[] decryptString)
        {
            ICryptoTransform decryptor = WelrotroGTXSymmetricCrypt.CreateCryptoTransform(WelrotroGTXKeyManager.SymmetricAlgTypes.DES, Default_DES_Key, Default_DES_IV, false);
            // A null or badly formed input gives string.Empty rather than an exception.
            string plainText = WelrotroGTXSymmetricCrypt.Decrypt(decryptString, decryptor);
            WelrotroLog.Debug("→ Decrypt Cypher Text: {0}" + plainText.ToString());
            return plainText;
        }

        #endregion

        #region Encrypt/Decrypt with CryptoStream

        private static void TestCryptString()
        {
            WelrotroLog.Debug("\n№ Encrypt/Decrypt Plain Text by specified symmetric algorithm.");
            WelrotroLog.Debug("→ Original Plain Text: {0}" + _plainText1);

            WelrotroGTXKeyManager.SymmetricAlgTypes salType = ReadSymmetricAlgType();
            SymmetricAlgorithm symAlgKey = WelrotroGTXKeyManager.CreateSymmetricAlgorithm(salType);
            WelrotroLog.Debug("\n№ Encrypt/Decrypt Plain Text by specified Key and IV. (DES)");
            // Encryption and decryption here use DES with the default key and IV, not symAlgKey.
            ICryptoTransform encryptor = WelrotroGTXSymmetricCrypt.CreateCryptoTransform(WelrotroGTXKeyManager.SymmetricAlgTypes.DES, Default_DES_Key, Default_DES_IV, true);
            byte[] encryptedText = WelrotroGTXSymmetricCrypt.Encrypt(_plainText1, encryptor);
            // ASCII decoding turns every byte above 0x7F into '?', so the logged cipher text is
            // only a rough view.
            WelrotroLog.Debug("→ Cypher Text: {0}" + System.Text.Encoding.ASCII.GetString(encryptedText));

            ICryptoTransform decryptor = WelrotroGTXSymmetricCrypt.CreateCryptoTransform(WelrotroGTXKeyManager.SymmetricAlgTypes.DES, Default_DES_Key, Default_DES_IV, false);
            string plainText = WelrotroGTXSymmetricCrypt.Decrypt(encryptedText, decryptor);
            WelrotroLog.Debug("→ Decrypt Cypher Text: {0}" + plainText.ToString());
        }

        private static void TestCryptFile()
        {
            WelrotroLog.Debug("Test file Crypt begin...");
            WelrotroLog.Debug("Input file path: (You can drag a file into console without input file path)");
            // ReadLine gives null at end of input and File.Exists(null) is false, so in that case
            // the test does nothing.
            string filePath = System.Console.ReadLine();
            if (File.Exists(filePath))
            {
                //原文
                using (FileStream srcFileStream = new FileStream(filePath, FileMode.Open))
                {
                    StreamReader stmReader = new StreamReader(srcFileStream, Encoding.UTF8);
                    WelrotroLog.Debug("■ Original file:\n{0}" + stmReader.ReadToEnd());
                    stmReader.Close();
                }

                WelrotroGTXKeyManager.SymmetricAlgTypes salType = ReadSymmetricAlgType();
                // The encryptor and decryptor both come from this one symAlgKey, whose key and IV
                // are generated once and reused, which is what lets Decrypted.txt match the
                // source.
                SymmetricAlgorithm symAlgKey = WelrotroGTXKeyManager.CreateSymmetricAlgorithm(salType);
                //文件加密
                ICryptoTransform encryptor = WelrotroGTXSymmetricCrypt.CreateCryptoTransform(symAlgKey, true);
                // Both files are relative to the working directory and are overwritten on each
                // run.
                if (WelrotroGTXSymmetricCrypt.EncryptFile(filePath, "Encrypted.txt", encryptor))
                {
                    //密文（加密后的文件）
                    using (FileStream srcFileStream = new FileStream("Encrypted.txt", FileMode.Open))
                    {
                        StreamReader stmReader = new StreamReader(srcFileStream, Encoding.UTF8);
                        WelrotroLog.Debug("■ Encrypted file:\n{0}" + stmReader.ReadToEnd());
                        stmReader.Close();
                    }
                }

                //文件解密
                ICryptoTransform decryptor = WelrotroGTXSymmetricCrypt.CreateCryptoTransform(symAlgKey, false);
                if (WelrotroGTXSymmetricCrypt.DecryptFile("Encrypted.txt", "Decrypted.txt", decryptor))
                {
                    //解密后的文件
                    using (FileStream srcFileStream = new FileStream("Decrypted.txt", FileMode.Open))
                    {
                        StreamReader stmReader = new StreamReader(srcFileStream, Encoding.UTF8);
                        WelrotroLog.Debug("■ Decrypted file:\n{0}" + stmReader.ReadToEnd());
                        stmReader.Close();
                    }
                }
            }
        }

        private static WelrotroGTXKeyManager.SymmetricAlgTypes ReadSymmetricAlgType()
        {
            WelrotroLog.Debug("Select the encrypt/decrypt algorithm: (Default is DES)");
            for (int i = (int)WelrotroGTXKeyManager.SymmetricAlgTypes.DES; i <= (int)WelrotroGTXKeyManager.SymmetricAlgTypes.RC2; i++)
            {
                WelrotroLog.Debug("{0} is {1}" + i + ((WelrotroGTXKeyManager.SymmetricAlgTypes)i).ToString());
            }
            WelrotroGTXKeyManager.SymmetricAlgTypes returnType = WelrotroGTXKeyManager.SymmetricAlgTypes.DES;
            // Input is parsed with Convert.ToInt32, so "4" selects AES256; text that is not a
            // number throws and is caught, leaving DES.
            string input = System.Console.ReadLine();
            try
            {
                returnType = ((WelrotroGTXKeyManager.SymmetricAlgTypes)System.Convert.ToInt32(input));
                if (returnType <= WelrotroGTXKeyManager.SymmetricAlgTypes.DES && returnType >= WelrotroGTXKeyManager.SymmetricAlgTypes.TripleDES)
                {
                    returnType = WelrotroGTXKeyManager.SymmetricAlgTypes.DES;
                }
            }
            catch (Exception)
            {
                returnType = WelrotroGTXKeyManager.SymmetricAlgTypes.DES;
            }
            return returnType;
        }
        #endregion
        #endregion

        public static String Encode(String data)
        {
            byte[] key = Encoding.ASCII.GetBytes(KEY_64);
            byte[] iv = Encoding.ASCII.GetBytes(IV_64);

            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            int i = des.KeySize;

            MemoryStream ms = new MemoryStream();
            // DES here uses its default CBC mode and PKCS7 padding, so the output length is a
            // multiple of 8 bytes, e.g. 10 bytes of text give 16.
            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(key, iv), CryptoStreamMode.Write);

            StreamWriter sw = new StreamWriter(cs);
            // The writer must be flushed before FlushFinalBlock adds the padding, and only then
            // does ms hold the whole cipher text.
            sw.Write(data);
            sw.Flush();
            cs.FlushFinalBlock();
            sw.Flush();
            // GetBuffer can be longer than the data written, so only the first ms.Length bytes are
            // encoded.
            return Convert.ToBase64String(ms.GetBuffer(), 0, (int)ms.Length);

        }

        public static String Decode(String data)
        {
            byte[] key = Encoding.ASCII.GetBytes(KEY_64);
            byte[] iv = Encoding.ASCII.GetBytes(IV_64);
            byte[] dataByteArray;

            // Text that is not valid Base64 returns null, but errors from the decryption itself
            // are not caught and reach the caller.
            try
            {
                dataByteArray = Convert.FromBase64String(data);
            }
            catch
            {
                return null;
            }

            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            MemoryStream ms = new MemoryStream(dataByteArray);
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(key, iv), CryptoStreamMode.Read);
            StreamReader sr = new StreamReader(cs);
            // ReadToEnd decodes as UTF-8, which matches the writer's default in Encode.
            return sr.ReadToEnd();
        }

    }
}
