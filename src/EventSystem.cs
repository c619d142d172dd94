using UnityEngine;

/// <summary>
/// Counts the enemies defeated in the first-person level.
/// </summary>
public class EventSystem : MonoBehaviour
{
    public int CurrCountWin;
}
