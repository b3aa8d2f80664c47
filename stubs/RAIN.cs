// Stand-in for the AI rig component of an outside AI package (RAIN), which cannot be had here.
// The game only finds it on prey and switches its object off on a kill; it carries no AI.
using UnityEngine;

namespace RAIN.Core
{
    public class AIRig : MonoBehaviour
    {
    }
}
