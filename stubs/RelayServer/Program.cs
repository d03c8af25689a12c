// Stand-in for the game's relay/session server: console entry point (port 14200 or the first argument).
using System;
using System.Threading;

int port = args.Length > 0 ? int.Parse(args[0]) : 14200;
RelayServer server = new RelayServer();
server.Start(port);
Console.WriteLine("Press Ctrl+C to stop.");
ManualResetEventSlim stop = new ManualResetEventSlim();
Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
stop.Wait();
server.Stop();
