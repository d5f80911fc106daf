/*
 * Lets the player pick one of three control schemes. Each Choose method stores index 0, 1 or 2
 * under "CtrlType", the key CarParkUICtrl.FreashCtrl reads, and Freash leaves only the matching
 * yess marker active.
 */
using UnityEngine;

public class CtrlChoose : MonoBehaviour
{

    public GameObject[] yess;

    public int nowChoose = 0;

	// Use this for initialization
	void Start ()
    {
        nowChoose = PlayerPrefs.GetInt("CtrlType", 0);
        Freash();
	}
	
    void Freash()
    {
        for (int i = 0; i < yess.Length; i++)
        {
            yess[i].SetActive(false);
        }
        // Choose3 stores 2, so yess needs at least three entries. A stored index outside its range
        // throws here.
        yess[nowChoose].SetActive(true);
    }


    public void Choose1()
    {
        nowChoose = 0;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }
    public void Choose2()
    {
        nowChoose = 1;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }

    public void Choose3()
    {
        nowChoose = 2;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }

}
