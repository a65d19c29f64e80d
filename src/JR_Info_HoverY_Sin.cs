/*
 * Bobs the object up and down around its start position along a sine wave. Speed scales time and
 * multiplier sets the height.
 */
using UnityEngine;

public class JR_Info_HoverY_Sin : MonoBehaviour
{
	public float speed 		= 1.0f;
	public float multiplier = 1.0f;
	
	private float timeBucket;
	private Vector3 startingPosition;
	
    void Start()
    {
		timeBucket = 0.0f;
		startingPosition = transform.position;
    }

    void Update()
    {
		timeBucket += Time.deltaTime * speed;

		transform.position = new Vector3( 0.0f, Mathf.Sin( timeBucket ) * multiplier, 0.0f ) + startingPosition;
    }

}
