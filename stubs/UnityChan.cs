// Stand-in for the UnityChan spring-bone plug-in (SpringManager, SpringBone): the bones hold the
// force the wind gives them; nothing is simulated or drawn.
using UnityEngine;

namespace UnityChan
{
    public class SpringManager : MonoBehaviour
    {
        public SpringBone[] springBones;
    }

    public class SpringBone : MonoBehaviour
    {
        public Vector3 springForce;
    }
}
