// Stand-in for the Standard Assets AI driver: it keeps its target and whether it is stuck; it
// does not drive.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarAIControl : MonoBehaviour
    {
        public bool is_stuck;
        public Transform target;

        public void SetTarget(Transform new_target)
        {
            target = new_target;
        }
    }
}
