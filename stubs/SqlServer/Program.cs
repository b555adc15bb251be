// Starts the SQL Server stand-in (see TdsServer.cs): mono SqlServer.exe [port]. Without a port it
// takes the one of the ConnectionString setting in SqlServer.exe.config.
using System;
using System.Configuration;
using System.IO;
using System.Threading;

namespace SqlServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : TdsServer.PortOf(ConfigurationManager.AppSettings["ConnectionString"]);
            TdsServer.Start(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CYBEREX.sql"));
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port + " (Ctrl+C stops it)");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
