// Stand-in for the label printer (a device this machine lacks): runs PrinterServer until killed.
// Usage: PrinterStandIn [--port N] [--tls [--issuer TEXT]] [--user u] [--password p]   (port 0 = any free port)
using PrinterStandIn;

int port = 0;
bool tls = false;
string user = null, password = null, issuer = "Printer";
for (var i = 0; i < args.Length; i++)
{
    switch (args[i])
    {
        case "--port": port = int.Parse(args[++i]); break;
        case "--tls": tls = true; break;
        case "--user": user = args[++i]; break;
        case "--password": password = args[++i]; break;
        case "--issuer": issuer = args[++i]; break;
        default: Console.Error.WriteLine($"unknown argument {args[i]}"); return 2;
    }
}

using var server = new PrinterServer(port, tls, user, password, issuer).Start();
Console.WriteLine($"PrinterStandIn listening on 127.0.0.1:{server.Port}{(tls ? " (TLS)" : "")}");
await Task.Delay(Timeout.Infinite);
return 0;
