// The prefab table's part for ranks, friends, hearts and mail, profile (see Prefabs.cs for the forms).
public static partial class GameHost
{
    public static readonly object[][] SocialLoaded =
    {
    };

    public static readonly object[][] SocialInspector =
    {
    };
}
