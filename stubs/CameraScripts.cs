// Stand-in for Unity's standard camera scripts SmoothFollow and SmoothLookAt: the renderer is not rebuilt,
// so they move no camera; they are behaviours whose `enabled` the game switches.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
}

public class SmoothLookAt : MonoBehaviour
{
}
