/*
 * Keeps an arrow hovering followHeight above the followed transform, turned with it on the yaw
 * axis. The arrow rolls to show which way the point target lies relative to the follower's flat
 * heading. Both targets must be assigned before the first LateUpdate.
 */
using UnityEngine;

public class DesertArrow : MonoBehaviour
{
	private Transform tf;

	private Transform pointTarget;
	private Vector3 pointTargetPosition;

	private Transform followTarget;
	public float followHeight;
	
	void Awake()
	{ tf = transform; }
	
	public void FollowOver( Transform newFollowTarget )
	{ followTarget = newFollowTarget; }
	
	public void PointTowards( Transform newTarget )
	{ pointTarget = newTarget; }
	
	void LateUpdate()
	{
		Vector3 followTargetPos = followTarget.position;
		followTargetPos.y += followHeight;

		tf.position = followTargetPos;
		
		// Both vectors are flattened to the ground plane, so height differences do not change the
		// angle.
		Vector3 targetForward = followTarget.forward;
		targetForward.y = 0;
		
		Vector3 diff = pointTarget.position - followTarget.position;
		diff.y = 0;

		float angle = AngleSigned( targetForward, diff, Vector3.down );
		
		// The signed angle goes on the z axis on top of the follower's yaw. The +180 offset makes
		// an angle of 0, meaning the target is straight ahead, give a roll of 180.
		tf.eulerAngles = new Vector3( 0, followTarget.eulerAngles.y, angle + 180 );
	}
	
	/// <summary>
	/// Signed angle in degrees from v1 to v2 around axis n, in the range -180 to 180. Passing
	/// Vector3.down flips the sign compared with Vector3.up.
	/// </summary>
	public static float AngleSigned( Vector3 v1, Vector3 v2, Vector3 n )
	{ return Mathf.Atan2( Vector3.Dot( n, Vector3.Cross( v1, v2 ) ), Vector3.Dot( v1, v2 ) ) * Mathf.Rad2Deg; }
}
