// Stand-in for the Visualizer plug-in (music-driven lights): a script that is switched on and off
// and draws nothing.
using UnityEngine;

public class Visualizer : MonoBehaviour { }
