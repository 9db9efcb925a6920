/*
 * Pushes a Rigidbody with force every physics step from the horizontal and vertical axes and the E
 * and Q keys. Each push draws on the attached OxygenSupply, and holding Z stops the body dead.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof (OxygenSupply))]
[RequireComponent (typeof (Rigidbody))]
[RequireComponent (typeof (Collider))]
public class InertialMovementWO2 : MonoBehaviour
{
    public float speed = 20;
    public bool stopOnCollide = false;

    private float x = 0.0f;
    private float y = 0.0f;
    private float z = 0.0f;
    private Vector3 moveDirection = Vector3.zero;
    
    private OxygenSupply o;
    
    public void Start() {
        o = gameObject.GetComponent<OxygenSupply>();
    }
    
    public void FixedUpdate() {
        // Scaled by the step time and speed: full input with speed 20 and a 0.02 s step gives 0.4
        // on that axis.
        x = Input.GetAxis("Horizontal") * Time.deltaTime * speed;
        z = Input.GetAxis("Vertical") * Time.deltaTime * speed;
        
        if (Input.GetKey("e"))
            y = Time.deltaTime * speed;
            
        else if (Input.GetKey ("q"))
            y = -(Time.deltaTime * speed);
            
        else
            y = 0;
            
        moveDirection = new Vector3 (x,y,z);
        // Converts from local to world space so the push follows the object's facing.
        moveDirection = transform.TransformDirection(moveDirection);
        
        rigidbody.AddForce(moveDirection);
        
        // Oxygen drawn equals the force magnitude, so idle steps cost nothing.
        o.Spend(moveDirection.magnitude);
        
        if (Input.GetKey("z")) {
        	rigidbody.velocity = Vector3.zero;
        }
    }
}
