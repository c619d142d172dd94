/*
 * Holds an inspector-assigned list of audio clips; the controllers find it by tag.
 */
using System.Collections.Generic;
using UnityEngine;

public class Model : MonoBehaviour
{
    [SerializeField] private List<AudioClip> _audio;
}
