// Stand-in for the game server: `dotnet run --project stubs/GameServer [url]`, default http://127.0.0.1:5080/.
// Runs until the process is stopped (Ctrl+C).
using System;
using System.Threading;

var server = new GameServer(args.Length > 0 ? args[0] : "http://127.0.0.1:5080/");
server.Start();
Console.WriteLine("GameServer listening on " + server.Url);
Thread.Sleep(Timeout.Infinite);
