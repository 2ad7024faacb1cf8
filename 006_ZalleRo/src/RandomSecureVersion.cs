/*
 * Random integers built from 4 bytes of RNGCryptoServiceProvider output.
 */
using System;
using System.Security.Cryptography;

namespace ZalleRo
{
    class RandomSecureVersion
    {
        private readonly RNGCryptoServiceProvider _rngProvider = new RNGCryptoServiceProvider();

        public Int32 Next()
        {
            var rndBytes = new Byte[4];
            _rngProvider.GetBytes(rndBytes);
            var rndNumber = BitConverter.ToInt32(rndBytes, 0);
            return rndNumber;
        }

        public Int32 Next(Int32 maximumValue)
        {
            return this.Next(0, maximumValue);
        }

        public Int32 Next(Int32 minimumValue, Int32 maximumValue)
        {
            var seedValue = this.Next();
            // Seeds System.Random with the cryptographic value and returns its Next, so the result
            // runs from minimumValue inclusive to maximumValue exclusive.
            return new Random(seedValue).Next(minimumValue, maximumValue);
        }
    }
}
