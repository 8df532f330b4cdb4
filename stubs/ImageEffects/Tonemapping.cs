// Plain stand-in for the Tonemapping image effect (a renderer): a Behaviour that can be enabled and disabled.
using UnityEngine;

public class Tonemapping : MonoBehaviour
{
}
