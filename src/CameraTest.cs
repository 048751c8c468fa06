/*
 * Orbits this object around its parent as a keypad-driven camera. Update reads held keys to change
 * a yaw, a pitch and a distance. Each change calls Calc, which rebuilds the rotation, places the
 * object on a sphere around the parent and aims it at the parent.
 */
using UnityEngine;

public class CameraTest : MonoBehaviour
{

    public GameObject LR;
    public GameObject UD;
    public GameObject zoom;
    public GameObject parent_;


    /// <summary>
    /// These starting values are the ones Keypad0 restores.
    /// </summary>
    private float angleY_ = 0.0f;
    private float angleZ_ = 30.0f;
    private float Distance_ = 5.0f;


    void Awake()
    {
        if (gameObject.GetComponent<Camera>() == null)
        {
            gameObject.AddComponent<Camera>();
        }
        // A parent transform is required; with none, transform.parent is null and this access
        // throws.
        parent_ = transform.parent.gameObject;
        // Runs once so the camera starts in the default pose before any key is pressed.
        Calc();
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.KeypadPlus))    
        {
            // Rates are per second, scaled by deltaTime: 10 units of distance and 100 degrees of
            // angle.
            Distance_ += Time.deltaTime * 10.0f;
            Calc();
        }

        if (Input.GetKey(KeyCode.KeypadMinus)) 
        {
           // The check comes before the subtraction, so the distance can end just under 1; from
           // 1.05 with deltaTime 0.016 it drops to 0.89 and then stops shrinking.
           if (Distance_ > 1.0f)
           { 
                Distance_ -= Time.deltaTime * 10.0f;
            }
            Calc();
        }
        if (Input.GetKey(KeyCode.Keypad4)) 
        {
            angleY_ += Time.deltaTime * 100.0f;
            Calc();
        }
        if (Input.GetKey(KeyCode.Keypad6))     
        {
            angleY_ -= Time.deltaTime * 100.0f;
            Calc();
        }
        if (Input.GetKey(KeyCode.Keypad8))     
        {
            angleZ_ += Time.deltaTime * 100.0f;
            Calc();
        }
        if (Input.GetKey(KeyCode.Keypad2))     
        {
            angleZ_ -= Time.deltaTime * 100.0f;
            Calc();
        }
        // Diagonal keys change both angles, and every held key is applied on its own, so held keys
        // add up.
        if (Input.GetKey(KeyCode.Keypad7))
        {
            angleY_ += Time.deltaTime * 100.0f;
            angleZ_ += Time.deltaTime * 100.0f;
            Calc();
        }
        if (Input.GetKey(KeyCode.Keypad9))
        {
            angleZ_ += Time.deltaTime * 100.0f;
            angleY_ -= Time.deltaTime * 100.0f;
            Calc();
        }
        if (Input.GetKey(KeyCode.Keypad1))
        {
            angleZ_ -= Time.deltaTime * 100.0f;
            angleY_ += Time.deltaTime * 100.0f;
            Calc();
        }
        if (Input.GetKey(KeyCode.Keypad3))
        {
            angleZ_ -= Time.deltaTime * 100.0f;
            angleY_ -= Time.deltaTime * 100.0f;
            Calc();
        }

        if (Input.GetKey(KeyCode.Keypad0))
        {
            angleZ_ = 30.0f;
            angleY_ = 0.0f;
            Distance_ = 5.0f;
            Calc();
        }
    }

    void Calc()
    {
        // angleZ_ feeds the X (pitch) Euler angle and angleY_ the Y (yaw).
        Quaternion rotation = Quaternion.Euler(new Vector3(angleZ_, angleY_, 0.0f));
        transform.rotation = rotation;

        transform.localPosition = Vector3.zero;
        // With the defaults 30, 0 and 5, forward becomes (0, -0.5, 0.866), so the local position
        // is (0, 2.5, -4.33): above and behind the parent.
        transform.localPosition -= rotation * Vector3.forward * Distance_;
        // Re-aims at the parent's world position and overrides the rotation set above.
        transform.LookAt(parent_.transform.position);
    
    }
}
