// Stand-in for the standard assets' first-person controller (outside code): a plain class, only
// looked up with GetComponent by the scripts.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour { }
}
