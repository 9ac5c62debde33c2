// The prefab table's part for shop, paid offers, settings, pause, exit (see Prefabs.cs for the forms).
public static partial class GameHost
{
    public static readonly object[][] ShopLoaded =
    {
    };

    public static readonly object[][] ShopInspector =
    {
    };
}
