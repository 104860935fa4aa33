/*
 * Moves the camera up toward the most recently settled cube, carries the drop indicators with it,
 * tints the background by height and spawns clouds above the camera during play. Update runs the
 * colour and follow steps every frame, and FixedUpdate handles clouds. CubeCode sets lastDrop, and
 * CameraReset points the camera back at the starting drop and restarts the cloud threshold.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

    public Transform lastDrop;

    public Transform initialDrop;
    public Transform cloud;

    public float yOffSet;
    public Transform[] dropIndicators;

    public float cameraSpeed;

    public float cloudSpawnInterval;

    Vector3 difference;

    float nextCloudSpawn;

    Vector3 newPos;

    public Vector4 targetColour;
    public float maxHeight;

    Vector4 originalColour;
	// Use this for initialization
	void Start () {

        // Clouds are always spawned at z = 0, and SpawnCloud overwrites only x and y.
        newPos.z = 0;
        originalColour = camera.backgroundColor;
	}
	
	// Update is called once per frame
	void Update () {

        SetNewBGColour();
        FollowTarget();

	}

    void FixedUpdate()
    {
        if(transform.position.y > nextCloudSpawn && Global.phase == 1)
        {
            // Only one cloud spawns per fixed step, so a large climb catches up over several
            // steps.
            nextCloudSpawn += cloudSpawnInterval;
            SpawnCloud();
        }
    }

    void SetNewBGColour()
    {
        // The blend is linear in height and is not clamped: at y = 0 it gives the original colour,
        // at y = maxHeight it gives targetColour, and above that it runs past the target.
        camera.backgroundColor = originalColour + (targetColour - originalColour)*(transform.position.y/maxHeight);
    }

    void FollowTarget()
    {
        // Only the vertical gap plus yOffSet is kept, so each frame covers a fraction of it; with
        // a gap of 2, yOffSet 1, cameraSpeed 2 and a 0.02 s frame, the step is 3 × 0.02 × 2 =
        // 0.12.
        difference = lastDrop.position - transform.position;
        difference.z = 0;
        difference.x = 0;
        difference.y += yOffSet;

        transform.Translate(difference * Time.deltaTime * cameraSpeed);

        // Indicators get the same translation so they stay fixed relative to the camera.
        foreach(Transform trans in dropIndicators)
        {
            trans.Translate(difference * Time.deltaTime * cameraSpeed);
        }
    }

    public void CameraReset()
    {

        lastDrop = initialDrop;
        
        if(Global.phase == 0) {
            GameObject[] backgrounds = GameObject.FindGameObjectsWithTag("BackgroundObjects");
            foreach (GameObject obj in backgrounds) {
                Destroy(obj);
            }
        }
        nextCloudSpawn = 0;
    }

    void SpawnCloud()
    {
        // Each cloud appears one interval above the camera at a random x between -0.5 and 0.5.
        newPos.y = transform.position.y + cloudSpawnInterval;
        newPos.x = Random.Range(-0.5f, 0.5f);
        Instantiate(cloud, newPos, Quaternion.identity);
    }
}
