/*
 * Turns this object straight at target each frame in LateUpdate, after Update movement has run; if
 * a rigidbody is present, its rotation is frozen so physics does not turn it.
 */
using UnityEngine;

public class SmoothLook : MonoBehaviour {
	
	public Transform target;
    private float posX;
    private float posY;
    private float posZ;

	public float damping = 6;
	public bool  smooth = true;
	
	void Start () {
		if(rigidbody)
			rigidbody.freezeRotation = true;
	}
	
	void LateUpdate () {
		if(target){
			transform.LookAt(target);
		}
	}
	
	void LookingTarget(){
		if(target){
			Quaternion rotation  = Quaternion.LookRotation(target.position - transform.position);
			transform.rotation  = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
		}
	}
}
