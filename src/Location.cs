using UnityEngine;

/// <summary>
/// A place NPCKing walks through; target 0 is the sitting spot.
/// </summary>
[System.Serializable]
public class Location
{
    public Transform[] targets;
}
