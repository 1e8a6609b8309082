/*
 * Eases an object in the XY plane toward either a Transform or a fixed point, chosen each frame by
 * _targetType, and stops once within _distanceStopMove. Both modes share one velocity, so
 * switching targets keeps the current momentum.
 */
using UnityEngine;

namespace ZenmeRex
{
	public class SmoothMove : MonoBehaviour
	{
		[Header ("Use Tranform")]
		public Transform _target;
		[Header ("Use Vector")]
		public Vector2 _vectorTarget;

		public Option _targetType = Option.Tranform;
		[Header ("Setting")]
		public float dampTime = 0.1f;
		public float _distanceStopMove = 0.01f;




		private Vector2 velocity = Vector3.zero;

		// Use this for initialization
		void Start ()
		{

		}
	
		// Update is called once per frame
		void Update ()
		{
			if (_targetType == Option.Tranform) {
				MoveToTranformTarget ();
			} else if (_targetType == Option.Vector) {
				MoveToVectorTarget ();
			}

		}

		private void MoveToVectorTarget ()
		{
			if (Vector2.Distance (transform.position, _vectorTarget) > _distanceStopMove) {
				// Vector2.SmoothDamp caps speed at 100 units per second, and assigning its Vector2
				// result to position sets z to 0.
				transform.position = Vector2.SmoothDamp (transform.position, _vectorTarget, ref velocity, dampTime, 100f, Time.deltaTime);
			}


		}

		private void MoveToTranformTarget ()
		{
			// A null _target leaves the object where it is.
			if (_target != null && Vector2.Distance (transform.position, _target.position) > _distanceStopMove) {
				transform.position = Vector2.SmoothDamp (transform.position, _target.position, ref velocity, dampTime, 100f, Time.deltaTime);
			}

		}

		public void SetTranformTarget (Transform newTarget)
		{
			_target = newTarget;
		}

		public void SetVectorTarget (Vector2 vector)
		{
			_vectorTarget = vector;
		}

	}

}
