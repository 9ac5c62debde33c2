// The prefab table's part for the stage (CG) roads and the tutorial's roads (see Prefabs.cs for the forms, Prefabs.Run.cs for the endless roads).
using System;
using System.Linq;
using UnityEngine;

public static partial class GameHost
{
    public static readonly object[][] StageLoaded =
    {
    };

    public static readonly object[][] StageInspector =
    {
    };
}
