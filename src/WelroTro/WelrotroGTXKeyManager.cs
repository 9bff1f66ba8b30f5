/*
 * Creates framework symmetric algorithm objects from an enum and hands out fresh keys and IVs. All
 * three AES values create Rijndael and differ only in KeySize, while Unknown or any unlisted value
 * yields null. GenerateKey and GenerateIV each build a new algorithm, so a key and an IV from
 * separate calls come from different instances.
 */
using System.Security.Cryptography;

namespace WelroTro
{
    public class WelrotroGTXKeyManager
    {
        public enum SymmetricAlgTypes
        {
            Unknown = 0,
            DES = 1,
            AES128 = 2,
            AES192 = 3,
            AES256 = 4,
            TripleDES = 5,
            RC2 = 6
        };

        public static SymmetricAlgorithm CreateSymmetricAlgorithm(SymmetricAlgTypes salType)
        {
            SymmetricAlgorithm symAlgKey = null;
            switch (salType)
            {
                case SymmetricAlgTypes.DES:
                    symAlgKey = SymmetricAlgorithm.Create("DES");
                    break;
                case SymmetricAlgTypes.AES128:
                    symAlgKey = SymmetricAlgorithm.Create("Rijndael");
                    // Setting KeySize discards any existing key, so the key read later is
                    // generated at this size: 16 bytes here, then 24 and 32 for the next two
                    // cases.
                    symAlgKey.KeySize = 128;
                    break;
                case SymmetricAlgTypes.AES192:
                    symAlgKey = SymmetricAlgorithm.Create("Rijndael");
                    symAlgKey.KeySize = 192;
                    break;
                case SymmetricAlgTypes.AES256:
                    symAlgKey = SymmetricAlgorithm.Create("Rijndael");
                    symAlgKey.KeySize = 256;
                    break;
                case SymmetricAlgTypes.TripleDES:
                    symAlgKey = SymmetricAlgorithm.Create("TripleDES");
                    break;
                case SymmetricAlgTypes.RC2:
                    symAlgKey = SymmetricAlgorithm.Create("RC2");
                    break;
                default:
                    break;
            }
            return symAlgKey;
        }

        public static byte[] GenerateKey(SymmetricAlgTypes salType)
        {
            SymmetricAlgorithm symAlgKey = CreateSymmetricAlgorithm(salType);
            // For a null algorithm, such as the one from Unknown, reading Key throws
            // NullReferenceException.
            return symAlgKey.Key;
        }

        public static byte[] GenerateIV(SymmetricAlgTypes salType)
        {
            SymmetricAlgorithm symAlgKey = CreateSymmetricAlgorithm(salType);
            return symAlgKey.IV;
        }
    }
}
