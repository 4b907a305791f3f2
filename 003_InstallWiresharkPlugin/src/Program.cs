using System;
using System.IO;
using InstallWiresharkPlugin.Properties;

namespace InstallWiresharkPlugin
{
    public class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length == 2)
            {
                var pluginPath = args[0];
                if (!Directory.Exists(pluginPath))
                {
                    Console.WriteLine("Plugin path does not exists!");
                }
                else
                {
                    var version = args[1];
                    if (version != "32bit" && version != "64bit")
                    {
                        Console.WriteLine("Version not supported!");
                    }
                    else
                    {
                        var data = version == "64bit" ? Resources._64bit_CANvas_Wireshark_Plugin_RenteTec_7_1 : Resources._32bit_CANvas_Wireshark_Plugin_RenteTec_7_1;
                        var name = version == "64bit" ? "_64bit_CANvas_Wireshark_Plugin_RenteTec_7_1" : "_32bit_CANvas_Wireshark_Plugin_RenteTec_7_1";
                        // Rebuilds the file name from the resource name, whose leading underscore
                        // and underscores stand in for characters a resource name cannot hold. For
                        // 64bit, dropping the underscore and turning the rest into dashes gives
                        // "64bit-CANvas-Wireshark-Plugin-RenteTec-7-1".
                        name = name.Substring(1).Replace('_', '-');
                        // Turns the last dash into a dot, giving "...RenteTec-7.1".
                        name = name.Substring(0, name.LastIndexOf('-'))
                            + "."
                            + name.Substring(name.LastIndexOf('-') + 1, name.Length - name.LastIndexOf('-') - 1);
                        // Turns the new last dash into an underscore, giving
                        // "64bit-CANvas-Wireshark-Plugin-RenteTec_7.1". Both steps depend on this
                        // order.
                        name = name.Substring(0, name.LastIndexOf('-'))
                            + "_"
                            + name.Substring(name.LastIndexOf('-') + 1, name.Length - name.LastIndexOf('-') - 1);
                        try
                        {
                            // Overwrites any existing file of the same name.
                            File.WriteAllBytes(Path.Combine(pluginPath, name + ".dll"), data);
                            Console.WriteLine("Plugin written successfully!");
                        }
                        catch (Exception ex)
                        {
                            // Write failures are reported by message only, and the program still
                            // exits normally.
                            Console.WriteLine(ex.Message);
                        }
                    }
                }
            }
            else
            {
                Console.WriteLine("Usage: <PluginPath> <64bit or 32bit>");
            }
        }
    }
}
