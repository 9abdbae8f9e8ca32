/*
 * Bobs the object up and down by speed units per frame, reversing direction on a frame count
 * rather than on elapsed time.
 */
using UnityEngine;

namespace NekoKaidan
{
public class CampaignBalloon : MonoBehaviour 
{
    public float speed      = 0.1f;
    public int moveCount    = 60;
    
    private int direction   = 1;
    private int counter;
    
	// Use this for initialization
	void Start () 
	{
		counter = 0;	
	}
	
	// Update is called once per frame
	void Update () 
	{
	    // The check uses the value before the increment, so with moveCount 60 each leg after the
	    // first lasts 62 frames.
	    if( counter++ > moveCount )
	    {
	        counter = 0;
	        direction *= -1;
	    }
	    
	    Vector3 position = transform.position;
	    position.y += (speed * direction);
	    transform.position = position;
	}
}
}
