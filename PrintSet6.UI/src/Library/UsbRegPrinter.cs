using System.Collections;
using System.Management;

namespace PrintSet6.Library.Wrapper
{
    /// <summary>
    /// The Windows printers installed on USB ports, read through WMI.
    /// </summary>
    public class UsbRegPrinter
    {
        /// <summary>
        /// Returns the printer names; throws where WMI is missing (any system but Windows).
        /// </summary>
        public ArrayList GetConnectedUsbDevices()
        {
            ArrayList printers = new ArrayList();
            using ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Name FROM Win32_Printer WHERE PortName LIKE 'USB%'");
            foreach (ManagementBaseObject printer in searcher.Get())
            {
                printers.Add(printer["Name"]);
            }
            return printers;
        }
    }
}
