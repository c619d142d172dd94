using UnityEngine;

/// <summary>
/// Marks the level's item generator, which PickableItem looks up.
/// </summary>
public class Generator : MonoBehaviour
{
}
