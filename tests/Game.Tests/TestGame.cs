using System;
using System.IO;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

// Starts the game as `dotnet run --project host` does, on a first launch, against a game-server stand-in of the tests' own.
static class TestGame
{
    static GameServer server;

    public static void Boot()
    {
        if (server == null)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Network.ServerUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            server = new GameServer(Network.ServerUrl);
            server.Start();
            Application.persistentDataPath = Directory.CreateTempSubdirectory("zombie-racing").FullName;
        }
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Debug.ExceptionCount = 0;
        Loading.LoadedShowFinished = false;
        GameHost.Boot();
    }

    // Steps the loop until the condition holds, giving the server's replies real time to arrive (at most 10 s).
    public static bool StepUntil(Func<bool> condition)
    {
        for (int i = 0; i < 1000 && !condition(); i++)
        {
            Thread.Sleep(10);
            Engine.Step(Engine.FrameTime);
        }
        return condition();
    }
}
