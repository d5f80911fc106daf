using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GoUpTriger : MonoBehaviour
{
    public GameObject car;

    public bool havePeople = false;


    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Keyboard shortcuts, only with someone in the trigger zone: V fades and then rides the car,
        // C fades and gets out; the actual change happens in the fade callback.
        if(havePeople && Input.GetKeyDown(KeyCode.V))
        {
            FadeEffect.DoFade(1, gameObject, "DoRide", 0);
            MasterAudio.PlaySound("Ride", 1);
        }
        if (havePeople && Input.GetKeyDown(KeyCode.C))
        {
            FadeEffect.DoFade(1, gameObject, "DoUnRide", 0);
            MasterAudio.PlaySound("Ride", 1);
        }

    }
    void DoUnRide()
    {
        Hashtable parame = new Hashtable();
        parame.Add("RideCar", this);

        // Disables the vehicle before posting, so listeners see a car that can no longer be
        // driven.
        car.GetComponent<VehicleController>().isCanUse = false;
        NotificationCenter.DefaultCenter.PostNotification(this, "UnRideCar", parame);
    }
    void DoRide()
    {
        // Enables driving before announcing the ride.
        car.GetComponent<VehicleController>().isCanUse = true;

        Hashtable parame = new Hashtable();
        parame.Add("RideCar", this);
        NotificationCenter.DefaultCenter.PostNotification(this, "RideCar", parame);
    }

    /// <summary>
    /// Any collider entering or leaving flips the flag, so with two overlapping colliders one
    /// leaving clears it while the other is still inside.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        havePeople = true;
    }
    void OnTriggerExit(Collider other)
    {
        havePeople = false;
    }

}
