// Start of the SQL Server stand-in: SqlServerStandIn.exe PORT DATADIR NAME=SCRIPT[,SCRIPT...] ...
// A database whose file does not exist in DATADIR yet is created by running its scripts in order.
using System;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static void Main(string[] args)
        {
            TdsServer server = new TdsServer(args[1]);
            for (int i = 2; i < args.Length; i++)
            {
                string[] parts = args[i].Split('=');
                server.CreateDatabase(parts[0], parts[1].Split(','));
            }
            server.Start(int.Parse(args[0]));
            Console.WriteLine("SQL Server stand-in on 127.0.0.1," + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
