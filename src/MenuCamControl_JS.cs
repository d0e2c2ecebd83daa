/*
 * Each frame eases this camera toward the currentMount transform and widens its field of view by
 * how far it moved; setMount changes the target.
 */
using UnityEngine;

[System.Serializable] 	// types can be nested in inspector / Serialized in UnityEditor
public partial class MenuCamControl_JS : MonoBehaviour
{
public Transform currentMount;
public float speedFactor;
public float zoomFactor;
public Camera cameraComponent;
private Vector3 lastPosition;

public MenuCamControl_JS()
{

	speedFactor = 0.1f;
	zoomFactor = 1.0f;
}

public virtual void Start()
{
	// Seeds the previous position so the first frame's movement is measured from the starting
	// point.
	lastPosition = this.transform.position;
}

public virtual void Update()
{

		
	
	//position(current position, target, speed)
	this.transform.position = UnityEngine.Vector3.Lerp(this.transform.position, currentMount.position, 0.1f);
	
	//rotation(from,to,speed)
	this.transform.rotation = UnityEngine.Quaternion.Slerp(this.transform.rotation, currentMount.rotation, this.speedFactor);
	
	//camera zoom		
	float amountmoved = UnityEngine.Vector3.Magnitude(this.transform.position - lastPosition);
	// Example: moving 2 units with zoomFactor 1 gives 60 + 2 + 1 = 63; at rest it settles at 61.
	cameraComponent.fieldOfView = 60f + amountmoved + this.zoomFactor;
	lastPosition = this.transform.position;		
		
}

public virtual void  setMount ( UnityEngine.Transform  newMount  )  {
	currentMount = newMount;
}

public virtual void Main()
{
	
}
} // class MenuCamControl_JS
