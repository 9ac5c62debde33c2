using UnityEngine;

/// <summary>
///     Pet Item
/// </summary>
public class PetItem : MonoBehaviour
{
    /// <summary>
    /// Labels for a pet entry's name and info text, assigned in the inspector.
    /// </summary>
    public UILabel NameLab;
    public UILabel InfoLab;
}
