using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// Starts the game as `dotnet run --project host` does, on a first launch, against a game-server stand-in of the tests' own.
static class TestGame
{
    static GameServer server;
    static string serverUrl;

    public static void Boot()
    {
        // One server serves every test in the process, so players made by earlier tests stay on it
        // and can show up in any ranking.
        if (server == null)
        {
            // Port 0 makes the system pick a free port; the listener is stopped at once so the
            // game server can bind that same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            serverUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            server = new GameServer(serverUrl);
            server.Start();
        }
        // Each boot gets a new, empty folder, so the game finds no files from an earlier test and
        // starts as a first launch.
        Application.persistentDataPath = Directory.CreateTempSubdirectory("zombie-racing").FullName;
        Launch();
    }

    // The game started again on the same phone: it quits (PlayerPrefs saved), a new process reads what the phone keeps.
    public static void Relaunch()
    {
        // The data folder is kept, so the next launch reads the files and PlayerPrefs this one
        // left.
        Engine.Quit();
        Launch();
    }

    static void Launch()
    {
        Engine.Reset();
        NewProcess();
        // This is set after the statics are restored, so this launch talks to the tests' server.
        Network.ServerUrl = serverUrl;
        // Reset on every launch, so a test's check of zero counts only faults from its own
        // launches.
        Debug.ExceptionCount = 0;
        UnityEngine.Random.seed = 1; // each test plays the same roads, people and prizes
        GameHost.Boot();
    }

    // The game's statics as the process started with them, taken before any test runs.
    static readonly List<Tuple<FieldInfo, object, object[]>> initial = new List<Tuple<FieldInfo, object, object[]>>();

    /// <summary>
    /// This runs when the test assembly loads, before any test and before any game code has changed
    /// a static.
    /// </summary>
    [ModuleInitializer]
    internal static void TakeInitialStatics()
    {
        foreach (var type in typeof(Loading).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            // The static constructor is forced to run so each field holds its starting value, not
            // a default that would be filled in later.
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            // Constants are skipped because they cannot be set. DeclaredOnly visits each field
            // once, on the type that declares it.
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsLiteral))
            {
                var value = f.GetValue(null);
                // A collection's items are copied now because the game later changes the same
                // object in place. Putting back only the reference would bring back those changes.
                // Strings count as enumerable but are not collections, so they are left out.
                var items = value is IDictionary ? ((IDictionary)value).Cast<DictionaryEntry>().Cast<object>().ToArray() : value is IEnumerable && !(value is string) ? ((IEnumerable)value).Cast<object>().ToArray() : null;
                initial.Add(Tuple.Create(f, value, items));
            }
        }
    }

    // The game's statics as a new process has them.
    static void NewProcess()
    {
        foreach (var s in initial)
        {
            var dictionary = s.Item2 as IDictionary;
            var array = s.Item2 as Array;
            var list = s.Item2 as IList;
            // Items go back into the same instance, because readonly fields cannot be pointed at a
            // new object.
            if (dictionary != null) { dictionary.Clear(); foreach (DictionaryEntry e in s.Item3) dictionary.Add(e.Key, e.Value); }
            else if (array != null) Array.Copy(s.Item3, array, s.Item3.Length);
            else if (list != null) { list.Clear(); foreach (var item in s.Item3) list.Add(item); }
            // Plain values and references are put back too; readonly fields keep their instance,
            // with its items refilled above.
            if (!s.Item1.IsInitOnly) s.Item1.SetValue(null, s.Item2);
        }
    }

    // Steps the loop until the condition holds, giving the server's replies real time to arrive (at most 10 s).
    public static bool StepUntil(Func<bool> condition)
    {
        // 1000 rounds of a 10 ms sleep give the server about 10 s. The condition is checked once
        // more so the caller can assert the result.
        for (int i = 0; i < 1000 && !condition(); i++)
        {
            Thread.Sleep(10);
            Engine.Step(Engine.FrameTime);
        }
        return condition();
    }

    // What the host's `show` prints for a member: the part after " = ".
    public static string Show(string member) { return GameHost.Execute("show " + member).Split(new[] { " = " }, 2, StringSplitOptions.None)[1]; }

    // The buttons wired to these handlers tapped one after another (each must be live), then a moment for the screens.
    public static void Click(string handlers)
    {
        // A handler whose button is not live gives no "clicked" reply, and the test fails there.
        foreach (var handler in handlers.Split(' ')) Assert.StartsWith("clicked", GameHost.Execute("click " + handler));
        Engine.Step(0.2f);
    }
}
