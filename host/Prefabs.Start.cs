// The prefab table's part for boot, user creation, daily reward, notice, tutorial (see Prefabs.cs for the forms).
public static partial class GameHost
{
    public static readonly object[][] StartLoaded =
    {
    };

    public static readonly object[][] StartInspector =
    {
    };
}
