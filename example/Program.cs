// Does Unity's part for the start scene: loads its content (the Client prefab), runs frames, and
// passes each typed line to the game's console (CmdTable). At the end of input it runs frames a few
// seconds more, so that the last commands finish, then stops.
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
int framesAfterInput = 150;   // about five seconds
while (!lines.IsCompleted || framesAfterInput-- > 0)
{
    Engine.Frame();
    while (lines.TryTake(out var line))
        CmdTable.Execute(line);
    Thread.Sleep(33);
}
