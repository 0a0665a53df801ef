/*
 * Stand-in for PCLCrypto, which no registry here serves: the members the survey engine calls,
 * handing on to System.Security.Cryptography (AES-CBC with PKCS7 padding, PBKDF2, random bytes).
 */
using System.IO;
using System.Security.Cryptography;

namespace PCLCrypto
{
    /// <summary>
    /// This stub has only one member, while PCLCrypto's enum names many symmetric algorithms, among
    /// them AES in other modes and paddings.
    /// </summary>
    public enum SymmetricAlgorithm
    {
        AesCbcPkcs7
    }

    public enum CryptoStreamMode
    {
        Read,
        Write
    }

    public interface ICryptographicKey
    {
        byte[] KeyMaterial { get; }
    }

    public interface ICryptoTransform : System.Security.Cryptography.ICryptoTransform
    {
    }

    public static class WinRTCrypto
    {
        public static SymmetricKeyAlgorithmProvider SymmetricKeyAlgorithmProvider { get; } = new SymmetricKeyAlgorithmProvider();
        public static CryptographicEngine CryptographicEngine { get; } = new CryptographicEngine();
        public static CryptographicBuffer CryptographicBuffer { get; } = new CryptographicBuffer();
    }

    public static class NetFxCrypto
    {
        public static DeriveBytes DeriveBytes { get; } = new DeriveBytes();
    }

    public class SymmetricKeyAlgorithmProvider
    {
        /// <summary>
        /// The algorithm argument is ignored and this same provider comes back, so every key is
        /// used with AES-CBC and PKCS7 padding, whereas PCLCrypto opens a provider for the
        /// algorithm named.
        /// </summary>
        public SymmetricKeyAlgorithmProvider OpenAlgorithm(SymmetricAlgorithm algorithm) => this;

        public ICryptographicKey CreateSymmetricKey(byte[] keyMaterial) => new Key(keyMaterial);

        class Key : ICryptographicKey
        {
            public Key(byte[] keyMaterial) => KeyMaterial = keyMaterial;
            public byte[] KeyMaterial { get; }
        }
    }

    public class CryptographicEngine
    {
        public ICryptoTransform CreateEncryptor(ICryptographicKey key, byte[] iv) => new Transform(Aes(key).CreateEncryptor(key.KeyMaterial, iv));

        public ICryptoTransform CreateDecryptor(ICryptographicKey key, byte[] iv) => new Transform(Aes(key).CreateDecryptor(key.KeyMaterial, iv));

        static Aes Aes(ICryptographicKey key)
        {
            var aes = System.Security.Cryptography.Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            return aes;
        }

        class Transform : ICryptoTransform
        {
            readonly System.Security.Cryptography.ICryptoTransform _inner;
            public Transform(System.Security.Cryptography.ICryptoTransform inner) => _inner = inner;
            public int InputBlockSize => _inner.InputBlockSize;
            public int OutputBlockSize => _inner.OutputBlockSize;
            public bool CanTransformMultipleBlocks => _inner.CanTransformMultipleBlocks;
            public bool CanReuseTransform => _inner.CanReuseTransform;
            public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset) =>
                _inner.TransformBlock(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
            public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount) =>
                _inner.TransformFinalBlock(inputBuffer, inputOffset, inputCount);
            public void Dispose() => _inner.Dispose();
        }
    }

    public class CryptographicBuffer
    {
        public byte[] GenerateRandom(int length)
        {
            var bytes = new byte[length];
            using (var random = RandomNumberGenerator.Create()) random.GetBytes(bytes);
            return bytes;
        }
    }

    public class DeriveBytes
    {
        public byte[] GetBytes(string password, byte[] salt, int iterations, int countBytes)
        {
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, iterations))
                return pbkdf2.GetBytes(countBytes);
        }
    }

    public class CryptoStream : System.Security.Cryptography.CryptoStream
    {
        public CryptoStream(Stream stream, ICryptoTransform transform, CryptoStreamMode mode)
            : base(stream, transform, (System.Security.Cryptography.CryptoStreamMode)mode)
        {
        }
    }
}
