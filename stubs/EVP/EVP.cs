// Stand-in for the EVP vehicle physics package: the controller takes throttle and steer inputs
// and reads its speed off the car's Rigidbody; nothing is simulated.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        public float throttleInput, steerInput;

        /// <summary>
        /// Forward speed; negative while reversing.
        /// </summary>
        public float speed { get { return Vector3.Dot(GetComponent<Rigidbody>().velocity, transform.forward); } }
    }

    /// <summary>
    /// The desktop keyboard input; only whether it is enabled matters here.
    /// </summary>
    public class VehicleStandardInput : MonoBehaviour
    {
    }

    public class RigidbodyPause : MonoBehaviour
    {
        /// <summary>
        /// A paused car's Rigidbody is held still.
        /// </summary>
        public bool pause
        {
            get { return GetComponent<Rigidbody>().isKinematic; }
            set { GetComponent<Rigidbody>().isKinematic = value; }
        }
    }
}
