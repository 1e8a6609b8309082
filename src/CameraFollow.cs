using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target;            // The position that that camera will be following.
	public float distaceToTargetX ;
	public float distaceToTargetY ;
	public bool fixX;
	public bool fixY;
	private Vector3 tempPosition;
	private Vector3 destination;
	private Vector3 distanceMove;


    public float dampTime = 0.15f;                 // Approximate time for the camera to refocus.
    private Vector3 velocity = Vector3.zero;
	public int layerZ = -10 ;


    // Use this for initialization
    void Start()
    {
		// If the target is only assigned later, tempPosition stays zero, so the first frame adds
		// the target's whole offset position.
		if (target) {
			tempPosition = target.position;
		}
    }

    // Update is called once per frame
    void Update()
    {
		if (target != null) {
			// Only the target's movement since the previous frame is added, e.g. target moving
			// (2,1) to (3,4) with fixY adds (1,0).
			distanceMove = GetTarget () - tempPosition;
			if (fixX) {
				distanceMove [0] = 0;
			}
			if (fixY) {
				distanceMove [1] = 0;
			}
			destination += distanceMove;
			// Depth is forced to layerZ every frame, whatever the target's z.
			destination [2] = layerZ;

			// velocity must persist between frames for SmoothDamp; the camera settles in roughly
			// dampTime seconds.
			transform.position = Vector3.SmoothDamp (transform.position, destination, ref velocity, dampTime);
			tempPosition = GetTarget ();
		}
    }

    public void SetTarget(Transform _target){
        target = _target;
    }
	public Vector3 GetTarget(){
		
		return target.position + new Vector3(distaceToTargetX,distaceToTargetY,0);
	}
}
