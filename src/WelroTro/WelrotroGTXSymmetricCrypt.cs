/*
 * Runs strings and UTF-8 text files through a CryptoStream with a given ICryptoTransform. One
 * CreateCryptoTransform overload uses the key and IV already held by an algorithm object, and the
 * other builds the algorithm from the enum and takes the caller's key and IV. Encrypt and Decrypt
 * work in memory on a string and a byte array, while EncryptFile and DecryptFile read a whole file
 * and write the result to another. Every method catches all exceptions and reports failure as
 * null, string.Empty or false. Decryption only round-trips when it uses the same algorithm, key
 * and IV as encryption.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace WelroTro
{
    public class WelrotroGTXSymmetricCrypt
    {
        /// <summary>
        /// 创建 symAlgKey 对象的 newCryptoTransform
        /// </summary>
        /// <param name="symAlgKey">SymmetricAlgorithm的实例</param>
        /// <param name="bCreateEncryptor">是否为加密创建</param>
        /// <returns></returns>
        public static ICryptoTransform CreateCryptoTransform(SymmetricAlgorithm symAlgKey, bool bCreateEncryptor)
        {
            // Any exception from creating the transform is swallowed, so a null result is the only
            // sign of failure.
            try
            {

                if (bCreateEncryptor)
                {
                    ICryptoTransform xform = symAlgKey.CreateEncryptor(symAlgKey.Key, symAlgKey.IV);
                    return xform;
                }
                else
                {
                    return symAlgKey.CreateDecryptor(symAlgKey.Key, symAlgKey.IV);
                }
            }
            catch (Exception)
            {
            }
            return null;
        }


        /// <summary>
        /// 用指定的算法类型、密钥和初始化向量创建 CryptoTransform
        /// </summary>
        /// <param name="symAlgType">算法类型</param>
        /// <param name="rgbKey">密钥</param>
        /// <param name="rgbIV">初始化向量</param>
        /// <param name="bCreateEncryptor">是否为加密创建</param>
        /// <returns></returns>
        public static ICryptoTransform CreateCryptoTransform(WelrotroGTXKeyManager.SymmetricAlgTypes symAlgType, byte[] rgbKey, byte[] rgbIV, bool bCreateEncryptor)
        {
            try
            {
                // An unknown type gives a null algorithm, and the NullReferenceException that
                // follows is caught, so null is returned.
                SymmetricAlgorithm symAlgKey = WelrotroGTXKeyManager.CreateSymmetricAlgorithm(symAlgType);

                if (bCreateEncryptor)
                {
                    // Key and IV lengths must suit the algorithm, e.g. 8 bytes each for DES; other
                    // lengths throw and end as null.
                    ICryptoTransform xform = symAlgKey.CreateEncryptor(rgbKey, rgbIV);
                    return xform;
                }
                else
                {
                    return symAlgKey.CreateDecryptor(rgbKey, rgbIV);
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// 用指定变换的密钥和初始化向量加密指定的字符串
        /// </summary>
        /// <param name="plainText"></param>
        /// <param name="encryptTransform"></param>
        /// <returns></returns>
        public static byte[] Encrypt(string plainText, ICryptoTransform encryptTransform)
        {
            try
            {
                MemoryStream memStream = new MemoryStream();
                CryptoStream crptStream = new CryptoStream(memStream, encryptTransform, CryptoStreamMode.Write);
                StreamWriter stmWriter = new StreamWriter(crptStream);
                stmWriter.Write(plainText);
                // Closing the writer flushes the text into the crypto stream and closes it, which
                // writes the final padded block, and ToArray still works on a closed MemoryStream.
                // With PKCS7 padding and DES's 8-byte block, 5 bytes of text give 8 bytes of
                // output and 8 bytes give 16.
                stmWriter.Close();
                crptStream.Close();
                byte[] cypherText = memStream.ToArray();
                memStream.Close();
                return cypherText;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// 用指定变换的密钥和初始化向量加密文本文件
        /// </summary>
        /// <param name="sourceFilePath"></param>
        /// <param name="destFilePath"></param>
        /// <param name="encryptTransform"></param>
        /// <returns></returns>
        public static bool EncryptFile(string sourceFilePath, string destFilePath, ICryptoTransform encryptTransform)
        {
            if (!File.Exists(sourceFilePath))
            {
                return false;
            }
            try
            {
                FileStream srcFileStream = new FileStream(sourceFilePath, FileMode.Open, FileAccess.Read );
                // FileMode.Create overwrites any existing destination.
                FileStream destFileStream = new FileStream(destFilePath, FileMode.Create, FileAccess.Write );

                CryptoStream crptStream = new CryptoStream(destFileStream, encryptTransform, CryptoStreamMode.Write);
                StreamWriter stmWriter = new StreamWriter(crptStream, Encoding.UTF8);
                StreamReader stmReader = new StreamReader(srcFileStream, Encoding.UTF8);
                // Encoding.UTF8 writes a byte order mark first and WriteLine appends a newline, so
                // the encrypted content is the BOM, the file text and a newline.
                stmWriter.WriteLine(stmReader.ReadToEnd());
                stmWriter.Flush();
                stmReader.Close();
                stmWriter.Close();
                crptStream.Close();
                srcFileStream.Close();
                destFileStream.Close();
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// 用指定变换的密钥和初始化向量解密指定的字符串
        /// </summary>
        /// <param name="cypherText"></param>
        /// <param name="decryptTransform"></param>
        /// <returns></returns>
        public static string Decrypt(byte[] cypherText, ICryptoTransform decryptTransform)
        {
            try
            {
                MemoryStream memStream = new MemoryStream(cypherText);
                CryptoStream crptStream = new CryptoStream(memStream, decryptTransform, CryptoStreamMode.Read);
                StreamReader stmReader = new StreamReader(crptStream);
                // A wrong key usually surfaces as a CryptographicException on the final block,
                // which ends in string.Empty.
                string plainText = stmReader.ReadToEnd();
                stmReader.Close();
                crptStream.Close();
                memStream.Close();
                return plainText;
            }
            catch (Exception)
            {
            }
            // string.Empty is returned both on failure and for an empty plaintext, so callers
            // cannot tell the two apart from the result alone.
            return string.Empty;
        }

        /// <summary>
        /// 用指定变换的密钥和初始化向量解密文本文件
        /// </summary>
        /// <param name="sourceFilePath"></param>
        /// <param name="destFilePath"></param>
        /// <param name="decryptTransform"></param>
        /// <returns></returns>
        public static bool DecryptFile(string sourceFilePath, string destFilePath, ICryptoTransform decryptTransform)
        {
            if (!File.Exists(sourceFilePath))
            {
                return false;
            }
            try
            {
                FileStream srcFileStream = new FileStream(sourceFilePath, FileMode.Open, FileAccess.Read );
                FileStream destFileStream = new FileStream(destFilePath, FileMode.Create, FileAccess.Write );

                CryptoStream crptStream = new CryptoStream(srcFileStream, decryptTransform, CryptoStreamMode.Read);
                StreamWriter stmWriter = new StreamWriter(destFileStream, Encoding.UTF8);
                StreamReader stmReader = new StreamReader(crptStream, Encoding.UTF8);
                // The decrypted text keeps the newline that EncryptFile added, and WriteLine adds
                // another, so a file holding "abc" comes back as a BOM, "abc" and two newlines.
                stmWriter.WriteLine(stmReader.ReadToEnd());
                stmWriter.Flush();
                stmReader.Close();
                stmWriter.Close();
                crptStream.Close();
                srcFileStream.Close();
                destFileStream.Close();
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }
    }

}
