/*
 * Confirmation dialog: Yes quits the application, and No destroys the dialog's own object.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
	
	}
	
    public void Yes()
    {
        Application.Quit();
    }
    public void No()
    {
        Destroy(gameObject);
    }
}
