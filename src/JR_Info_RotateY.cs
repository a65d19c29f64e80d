/*
 * Spins the object about the up axis each frame by an angle proportional to speed and frame time.
 */
using UnityEngine;

/**
 * Has CharObj rotate on the 'y' axis at a constant speed.
 */

public class JR_Info_RotateY : MonoBehaviour

{
	public float speed = 1.0f;

    void Start()
    {
    }

    void Update()
    {
		transform.RotateAround( Vector3.up, Time.deltaTime * speed );
    }

}
