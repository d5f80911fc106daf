using UnityEngine;

public class VehicleController : MonoBehaviour
{
    // Whether the player can drive the car; GoUpTriger sets it on riding and getting out.
    public bool isCanUse = false;
}
