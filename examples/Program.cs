using System;

namespace Examples
{
    /// <summary>
    /// Short examples of the wrappers: the first argument picks the wrapper.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            switch (args.Length > 0 ? args[0] : "")
            {
                case "PCI1564": return PCI1564Example.Run();
                case "PCI2032": return PCI2032Example.Run();
                case "PCIe1032": return PCIe1032Example.Run();
                case "PCIe1564": return PCIe1564Example.Run();
                case "PCIe2032": return PCIe2032Example.Run();
                default:
                    Console.WriteLine("usage: Examples.exe PCI1564|PCI2032|PCIe1032|PCIe1564|PCIe2032");
                    return 2;
            }
        }

        /// <summary>Prints what a call returned and passes it on.</summary>
        public static int Show(string call, int result)
        {
            Console.WriteLine("{0} -> {1}", call, result);
            return result;
        }
    }
}
