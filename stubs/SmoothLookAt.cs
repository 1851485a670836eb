// Stand-in for the standard SmoothLookAt camera script: GamePlayScript only declares fields of it.
using UnityEngine;

public class SmoothLookAt : MonoBehaviour
{
}
