/*
 * Holds library-wide static state as string paths, option strings and the shared opts instance,
 * with a constant version and patch level. It also defines two small data holders: Keypair, which
 * stores a public and a private key string, and RSAResult, which wraps a byte array and exposes it
 * as raw bytes, ASCII text or Base64. No member here loads or validates these values.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace nflib
{
    public class nflib
    {
        /// <summary>
        /// Only the setter is marked NoInlining; the getter is an ordinary auto-property accessor.
        /// </summary>
        public static string libPath { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public static string optFile;
        public static string volLic;
        public static string encStr;
        public static string cloudStr;
        public static string stringaLic;
        /// <summary>
        /// Both version and patchLevel are const, so their values are compiled into any referencing
        /// assembly, which must be rebuilt to see a change.
        /// </summary>
        public const double version = 2.3;
        public const int patchLevel = 2;
        /// <summary>
        /// Shared options object, null until some caller assigns it.
        /// </summary>
        public static opts opt;
        public static string datadir;
        public static string verdir;
        public static string desdir;
        public static string BIMdir;
        public static string macrodir;

        private static CloudService.WebRef nconn;

        private static DateTime nLicDat;
        /// <summary>
        /// Encoding.ASCII replaces any character above 127 with '?' when encoding.
        /// </summary>
        public static Encoding asciiEnc = Encoding.ASCII;
        public static string procedureFile;
        public static string AnLog;


        private static string useLine;
        private static List<string> recFile;
        private static double nVer;
    }


    public class Keypair
    {
        string pub;
        public string Publickey {
            get
            {
                return pub;

            }
            set
            {
                pub = value;

            }
        }

        string priv;
        public string Privatekey {
            get
            {
                return priv;

            }
            set
            {
                priv = value;
            }
        }
    }




    public class RSAResult
    {
        private byte[] rsaRes;

        /// <summary>
        /// The array reference is stored as given, without a copy, so later changes by the caller
        /// show through all three accessors.
        /// </summary>
        public RSAResult(byte[] rsaRes)
        {
            this.rsaRes = rsaRes;
        }

        public byte[] AsBytes
        {
            get
            {
                return rsaRes;
            }
        }

        public string AsString
        {
            get
            {
                // Bytes above 127 decode to '?', so this form can lose data that AsBytes and
                // AsBase64String keep.
                return Encoding.ASCII.GetString(rsaRes);
            }
        }

        public string AsBase64String
        {
            get
            {
                // Three bytes give four characters, for example {1, 2, 3} gives "AQID"; a null
                // array throws ArgumentNullException.
                return Convert.ToBase64String(rsaRes);
            }
        }
    }

}
