using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An enemy's chase, with the damage image that HPEnemy hides when it dies.
/// </summary>
public class AI : MonoBehaviour
{
    public Image DamageIMG;
}
