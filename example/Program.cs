// Does Unity's part for the start scene: loads its content (the Client prefab), runs frames, and
// passes each typed line to the game's console (CmdTable). Stops at the end of input.
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

var lines = new BlockingCollection<string>();
new Thread(() =>
{
    string line;
    while ((line = System.Console.ReadLine()) != null)
        lines.Add(line);
    lines.CompleteAdding();
}) { IsBackground = true }.Start();

var client = Object.Instantiate(Resources.Load<GameObject>("Client"));
client.name = "Client";
while (!lines.IsCompleted)
{
    Engine.Frame();
    while (lines.TryTake(out var line))
        CmdTable.Execute(line);
    Thread.Sleep(33);
}
