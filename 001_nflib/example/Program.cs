using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using nflib;

namespace nflibExample
{
    /// <summary>
    /// Writes a filled opts to an XML option file, reads it back and prints a few values,
    /// then the library version and an RSAResult in its three views.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Without an argument the option file goes to the temp folder and is overwritten on each
        /// run.
        /// </summary>
        private static void Main(string[] args)
        {
            var optFile = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "nflib-options.xml");
            var opt = new opts
            {
                read = true,
                font = "Arial",
                ftSize = 10,
                lastAct = "open".ToCharArray(),
                recentFs = new List<string> { "model1.xml", "model2.xml" },
                OOFEMop = new OoModel.OOFEMopts(),
                dxfOpts = new dxfOpts { globalUnits = "m", barUnits = "mm", barTextSize = 2.5m, dimDecimals = 2 }
            };

            // One serializer writes and reads back, so only what XmlSerializer handles in opts
            // survives the round trip to the printed values.
            var serializer = new XmlSerializer(typeof(opts));
            using (var writer = new StreamWriter(optFile))
                serializer.Serialize(writer, opt);

            opts back;
            using (var reader = new StreamReader(optFile))
                back = (opts)serializer.Deserialize(reader);

            Console.WriteLine("Option file: " + optFile);
            // lastAct is a char array, so it is turned back into a string to print.
            Console.WriteLine("font=" + back.font + " ftSize=" + back.ftSize + " lastAct=" + new string(back.lastAct)
                + " read=" + back.read);
            Console.WriteLine("recentFs=" + string.Join(",", back.recentFs) + " dxf barUnits=" + back.dxfOpts.barUnits
                + " barTextSize=" + back.dxfOpts.barTextSize);
            Console.WriteLine("nflib version " + nflib.nflib.version + " patch " + nflib.nflib.patchLevel);

            // The five ASCII bytes of "nflib" print through BitConverter as 6E-66-6C-69-62.
            var result = new RSAResult(Encoding.ASCII.GetBytes("nflib"));
            Console.WriteLine("bytes=" + BitConverter.ToString(result.AsBytes) + " text=" + result.AsString
                + " base64=" + result.AsBase64String);
        }
    }
}
