// The prefab table's part for modes, maps, stages, challenge, hearts (see Prefabs.cs for the forms).
public static partial class GameHost
{
    public static readonly object[][] MenusLoaded =
    {
    };

    public static readonly object[][] MenusInspector =
    {
    };
}
