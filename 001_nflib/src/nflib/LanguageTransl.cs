/*
 * Static translation state: a private nested string lookup table and a public destination
 * language.
 */
using Microsoft.VisualBasic.CompilerServices;
using OoModel;
using System.Collections.Generic;

namespace nflib
{
    [StandardModule()]
    public sealed class LanguageTransl
    {
        static private Dictionary<string, Dictionary<string, string>> tDict;

        public static string destinationLanguage;
    }



}
