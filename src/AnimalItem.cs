using UnityEngine;

/// <summary>
/// A background creature's preview.
/// </summary>
public class AnimalItem : MonoBehaviour
{
    public Animals me;
}
