// Stand-ins for two third-party Unity assets that are not here: the vehicle physics (namespace EVP) and the
// waypoint walker (namespace SWS). Only the members the game's scripts call.
using System;
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        // Stands the vehicle upright where it is, keeping its heading.
        public void ResetVehicle()
        {
            var f = transform.forward;
            transform.rotation = new Quaternion { q = System.Numerics.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(f.x, f.z), 0, 0) };
        }
    }

    public class VehicleManager : MonoBehaviour
    {
        public VehicleController[] vehicles;
    }
}

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
    }
}
