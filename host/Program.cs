// The start of the game here: `dotnet run --project host`. It starts the game-server stand-in at the address the game's
// server setting names (its users kept in a file beside the game's data folder), boots the first scene, then reads a
// player's commands until `quit`, the end of input or the game's own Application.Quit, and quits the game.
using System;
using UnityEngine;

static class Program
{
    static void Main()
    {
        // the phone's SIM ("carrier,number": 1 China Mobile, 2 China Unicom, 3 China Telecom), as the setting ZOMBIE_RACING_SIM gives it
        Phone.SIM = Environment.GetEnvironmentVariable("ZOMBIE_RACING_SIM") ?? Phone.SIM;
        var server = new GameServer(Network.ServerUrl, Application.persistentDataPath + "-server.json");
        server.Start();
        GameHost.Boot();
        Console.WriteLine("ready");
        string line;
        while (Application.QuitCount == 0 && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try { Console.WriteLine(GameHost.Execute(line)); }
            catch (Exception e) { Console.WriteLine("failed: " + (e.InnerException ?? e)); }
        }
        Engine.Quit();
        server.Stop();
    }
}
