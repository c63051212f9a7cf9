/*
 * The content hash that Dropbox gives each file: SHA-256 of each 4 MiB block of the content, then
 * SHA-256 of those block hashes joined in order.
 */
using System;
using System.Linq;
using System.Security.Cryptography;

namespace ZaltaRen.AL
{
    /// <summary>
    /// Bytes already fed into the current block hash; it reaches BlockSize exactly before that
    /// block is closed, and is reset to 0 each time a block closes or the hasher is initialized.
    /// </summary>
    public class DropboxContentHasher : HashAlgorithm
    {
        private const int BlockSize = 4 * 1024 * 1024;

        private SHA256 hashTotale = SHA256.Create();
        private SHA256 hashBlocco = SHA256.Create();
        private int byteBlocco;

        public DropboxContentHasher()
        {
            HashSizeValue = 256;
        }

        public override void Initialize()
        {
            hashTotale.Initialize();
            hashBlocco.Initialize();
            byteBlocco = 0;
        }

        protected override void HashCore(byte[] array, int ibStart, int cbSize)
        {
            while (cbSize > 0)
            {
                // A full block is closed only when more input arrives. Content ending exactly on a
                // block boundary therefore leaves its last block open for HashFinal rather than
                // adding an empty block.
                if (byteBlocco == BlockSize)
                {
                    ChiudiBlocco();
                }
                // Takes as much input as still fits in the current block. For example, with 3 MiB
                // already in the block and 2 MiB arriving, 1 MiB goes in now and the other 1 MiB
                // goes in after the block closes.
                int parte = Math.Min(cbSize, BlockSize - byteBlocco);
                hashBlocco.TransformBlock(array, ibStart, parte, null, 0);
                byteBlocco += parte;
                ibStart += parte;
                cbSize -= parte;
            }
        }

        protected override byte[] HashFinal()
        {
            if (byteBlocco > 0)
            {
                ChiudiBlocco();
            }
            hashTotale.TransformFinalBlock(new byte[0], 0, 0);
            byte[] risultato = hashTotale.Hash;
            // Resets both inner hashes so the same instance can hash another stream.
            Initialize();
            return risultato;
        }

        private void ChiudiBlocco()
        {
            hashBlocco.TransformFinalBlock(new byte[0], 0, 0);
            // Feeds the finished 32-byte block digest into the outer hash, so block order is kept.
            hashTotale.TransformBlock(hashBlocco.Hash, 0, hashBlocco.Hash.Length, null, 0);
            hashBlocco.Initialize();
            byteBlocco = 0;
        }

        /// <summary>
        /// Esadecimale minuscolo
        /// </summary>
        public static string ToHex(byte[] data)
        {
            return string.Concat(data.Select(b => b.ToString("x2")));
        }
    }
}
