// The prefab table's part for roles and mounts, tools, lottery and quests (see Prefabs.cs for the forms).
public static partial class GameHost
{
    public static readonly object[][] RolesLoaded =
    {
    };

    public static readonly object[][] RolesInspector =
    {
    };
}
