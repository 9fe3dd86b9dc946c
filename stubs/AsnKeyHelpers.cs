// Stand-in for the ASN.1 DSA key helpers that DixDsaSignature names (AsnKeyParser, AsnKeyBuilder,
// AsnKeyBuilder.AsnMessage; outside code). The encoding work is done by BouncyCastle.Cryptography:
// private keys as PKCS#8 PrivateKeyInfo, public keys as X.509 SubjectPublicKeyInfo (DER).
using System;
using System.IO;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using BigInteger = Org.BouncyCastle.Math.BigInteger;

namespace TordeRio.Dix.Cryptography.DsaSignature
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AsnKeyParser
    {
        private byte[] data;

        public AsnKeyParser(string keyFile)
        {
            data = File.ReadAllBytes(keyFile);
        }

        public DSAParameters ParseDSAPrivateKey()
        {
            DsaPrivateKeyParameters key;
            try
            {
                key = (DsaPrivateKeyParameters)PrivateKeyFactory.CreateKey(data);
            }
            catch (Exception ex)
            {
                throw new BerDecodeException("Not a PKCS#8 DSA private key", ex);
            }
            DsaParameters p = key.Parameters;
            return ToDSAParameters(p, p.G.ModPow(key.X, p.P), key.X);
        }

        public DSAParameters ParseDSAPublicKey()
        {
            DsaPublicKeyParameters key;
            try
            {
                key = (DsaPublicKeyParameters)PublicKeyFactory.CreateKey(data);
            }
            catch (Exception ex)
            {
                throw new BerDecodeException("Not an X.509 DSA public key", ex);
            }
            return ToDSAParameters(key.Parameters, key.Y, null);
        }

        private static DSAParameters ToDSAParameters(DsaParameters p, BigInteger y, BigInteger x)
        {
            int len = p.P.ToByteArrayUnsigned().Length;
            DSAParameters dp = new DSAParameters();
            dp.P = Pad(p.P, len);
            dp.Q = Pad(p.Q, 20);
            dp.G = Pad(p.G, len);
            dp.Y = Pad(y, len);
            if (x != null)
            {
                dp.X = Pad(x, 20);
            }
            return dp;
        }

        // .NET wants fixed-length big-endian values; BigInteger drops leading zero bytes.
        private static byte[] Pad(BigInteger value, int length)
        {
            byte[] b = value.ToByteArrayUnsigned();
            if (b.Length >= length)
            {
                return b;
            }
            byte[] padded = new byte[length];
            Array.Copy(b, 0, padded, length - b.Length, b.Length);
            return padded;
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public static class AsnKeyBuilder
    {
        public class AsnMessage
        {
            private byte[] octets;

            public AsnMessage(byte[] octets)
            {
                this.octets = octets;
            }

            public byte[] GetBytes()
            {
                return octets;
            }
        }

        public static AsnMessage PrivateKeyToPKCS8(DSAParameters privateKey)
        {
            DsaPrivateKeyParameters key = new DsaPrivateKeyParameters(new BigInteger(1, privateKey.X), ToDsaParameters(privateKey));
            return new AsnMessage(PrivateKeyInfoFactory.CreatePrivateKeyInfo(key).GetDerEncoded());
        }

        public static AsnMessage PublicKeyToX509(DSAParameters publicKey)
        {
            DsaPublicKeyParameters key = new DsaPublicKeyParameters(new BigInteger(1, publicKey.Y), ToDsaParameters(publicKey));
            return new AsnMessage(SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(key).GetDerEncoded());
        }

        private static DsaParameters ToDsaParameters(DSAParameters dp)
        {
            return new DsaParameters(new BigInteger(1, dp.P), new BigInteger(1, dp.Q), new BigInteger(1, dp.G));
        }
    }
}
