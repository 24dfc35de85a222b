// Stand-in for EffectSettings of the spell-effects package (outside code, not here): only the
// target that the scripts hand the effect; no effect runs.
using UnityEngine;

public class EffectSettings : MonoBehaviour
{
    public GameObject Target;
}
