// Stand-in for the Windows-only COM DriverAutomationLibrary (printer driver automation), written
// from what UsbChannel calls. No driver is present here: it does no USB work, every port stays
// disconnected and Printer.Initialize fails with a COMException, as for a printer that is not there.
using System.Runtime.InteropServices;

namespace DriverAutomationLibrary
{
    /// <summary>Library settings; License only stores what is set (nothing here supplies a key).</summary>
    public class DAL
    {
        public string License { get; set; }
    }

    public class Printer
    {
        public Port Port { get; } = new Port();

        public void Initialize(string printerName)
        {
            throw new COMException($"Printer '{printerName}' not found: no printer driver is present.");
        }
    }

    public class Port
    {
        public bool IsDisconnected => true;

        public int StartQuery(QueryCommand command)
        {
            throw new COMException("Port is disconnected.");
        }

        public QueryResponse GetQueryResponse(int id)
        {
            return new QueryResponse { Failed = true };
        }
    }

    public class QueryCommand
    {
        public int SendTimeout { get; set; }
        public int ReceiveStartTimeout { get; set; }
        public int ReceiveIntervalTimeout { get; set; }
        public string ResponsePattern { get; set; }
        public object Binary { get; set; }
    }

    public class QueryResponse
    {
        public bool Failed { get; set; }
        public bool Responded { get; set; }
        public object Binary { get; set; }
        public string Text { get; set; }
    }
}
