/*
 * Animates a bystander who dances until WalkToTarget hands it a path, then walks it through the
 * path's points and deactivates it at the end. Start begins the "dance" clip at a random
 * normalized time below 0.9, so several copies are out of step. Update steers toward
 * walkPoints[nowPoint] each frame and advances the index within 0.3 units horizontally. Reaching
 * the last point switches to an uphill walk with extra upward motion.
 */
using UnityEngine;

public class DancePeople : MonoBehaviour
{

    public string[] danceArray;
    //巡逻点
    public Transform[] walkPoints;
    //现在到达的巡逻点
    public int nowPoint = 0;
    //走向目标
    public bool walkToTarget;
    

	// Use this for initialization
	void Start ()
    {
        PlayDance();
	}

    void PlayDance()
    {
        GetComponent<Animator>().Play("dance", -1, Random.Range(0, 0.9f));
    }

    public void WalkToTarget(Transform[] points)
    {
        walkPoints = points;
        walkToTarget = true;
        GetComponent<Animator>().CrossFade("IdleWalk", 0.1f);

        //判断进来的时候是哪边
        if (walkPoints[walkPoints.Length-1].InverseTransformPoint(transform.position).x > 0)
        {
            nowPoint = walkPoints.Length - 2;
        }
        else
        {
            //开始点
            transform.position = new Vector3(walkPoints[0].position.x, transform.position.y, walkPoints[0].position.z);
            RaycastHit hit;
            if(Physics.Raycast(transform.position,-transform.up,out hit))
            {
                transform.position = hit.point;
            }
        }
    }
    private void SetSpeed()
    {
        GetComponent<Animator>().speed = 1f;
    }

    // Update is called once per frame
    void Update ()
    {
		if(walkToTarget)
        {

            // Setting forward toward the target is used only to read the yaw. The old rotation is
            // then restored and turned at most 300 degrees per second toward that yaw, ignoring
            // any pitch.
            var lastRotation = transform.rotation;
            transform.forward = (walkPoints[nowPoint].position - transform.position);
            var targetAngles = new Vector3(0, transform.eulerAngles.y, 0);
            transform.rotation = lastRotation;
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(targetAngles), 300 * Time.deltaTime);
            transform.Translate(0, 0, 1 * Time.deltaTime);
            if (nowPoint == walkPoints.Length - 1)
            {
                transform.Translate(0, 0.5f * Time.deltaTime, 0);
            }
            // Distance is measured on x and z only, so height differences between the character
            // and the points do not block arrival.
            if(Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(walkPoints[nowPoint].position.x, walkPoints[nowPoint].position.z)) < 0.3f)
            {
                nowPoint++;
                if(nowPoint == walkPoints.Length-1)
                {
                    GetComponent<Animator>().CrossFade("UphillWalk", 0.5f);
                }
                // Once the index passes the last point, walking stops and the object is
                // deactivated. This happens before Update could index past the array.
                if(nowPoint == walkPoints.Length)
                {
                    walkToTarget = false;
                    gameObject.SetActive(false);
                }


            }
        }
	}
}
