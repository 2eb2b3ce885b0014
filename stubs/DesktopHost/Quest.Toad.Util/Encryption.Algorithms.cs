// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Security.Cryptography;

namespace Quest.Toad.Util
{
    public static partial class Encryption
    {
        private static SymmetricAlgorithm current;

        /// <summary>
        /// The algorithm the desktop encrypts saved data-source passwords with: AES with a key kept per user in the
        /// application data folder (made on first use).
        /// </summary>
        public static SymmetricAlgorithm CurrentEncryptionAlgorithm
        {
            get
            {
                if (current != null) return current;
                string dir = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Toad");
                string file = System.IO.Path.Combine(dir, "datasource.key");
                var aes = Aes.Create();
                if (System.IO.File.Exists(file))
                {
                    byte[] data = System.IO.File.ReadAllBytes(file);
                    aes.Key = System.Linq.Enumerable.ToArray(new ArraySegment<byte>(data, 0, 32));
                    aes.IV = System.Linq.Enumerable.ToArray(new ArraySegment<byte>(data, 32, 16));
                }
                else
                {
                    aes.KeySize = 256;
                    aes.GenerateKey();
                    aes.GenerateIV();
                    System.IO.Directory.CreateDirectory(dir);
                    var data = new byte[48];
                    aes.Key.CopyTo(data, 0);
                    aes.IV.CopyTo(data, 32);
                    System.IO.File.WriteAllBytes(file, data);
                }
                return current = aes;
            }
        }

        /// <summary>An "algorithm" that leaves text as it is (for settings shown to the user).</summary>
        public class PlainTextSymmetricAlgorithm : SymmetricAlgorithm
        {
            public PlainTextSymmetricAlgorithm()
            {
                LegalBlockSizesValue = new[] { new KeySizes(8, 8, 0) };
                LegalKeySizesValue = new[] { new KeySizes(8, 8, 0) };
                BlockSizeValue = 8;
                KeySizeValue = 8;
                KeyValue = new byte[1];
                IVValue = new byte[1];
                Mode = CipherMode.ECB;
                Padding = PaddingMode.None;
            }

            public override ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV) { return new Identity(); }
            public override ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV) { return new Identity(); }
            public override void GenerateIV() { IVValue = new byte[1]; }
            public override void GenerateKey() { KeyValue = new byte[1]; }

            private sealed class Identity : ICryptoTransform
            {
                public bool CanReuseTransform { get { return true; } }
                public bool CanTransformMultipleBlocks { get { return true; } }
                public int InputBlockSize { get { return 1; } }
                public int OutputBlockSize { get { return 1; } }
                public int TransformBlock(byte[] input, int offset, int count, byte[] output, int outputOffset) { Buffer.BlockCopy(input, offset, output, outputOffset, count); return count; }
                public byte[] TransformFinalBlock(byte[] input, int offset, int count) { var r = new byte[count]; Buffer.BlockCopy(input, offset, r, 0, count); return r; }
                public void Dispose() { }
            }
        }
    }
}
