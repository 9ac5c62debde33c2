// The prefab table's part for the run: roads, player, people, obstacles, power-ups, bosses, death (see Prefabs.cs for the forms).
public static partial class GameHost
{
    public static readonly object[][] RunLoaded =
    {
    };

    public static readonly object[][] RunInspector =
    {
    };
}
