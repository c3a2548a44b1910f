/*
 * Reports this object's renderer becoming visible (true) or invisible (false) to any camera
 * through del, if set.
 */
using UnityEngine;

public class CameraShowEnter : MonoBehaviour
{
	public voiddel del;
    public delegate void voiddel(bool state);
	void OnBecameVisible()
	{
		if (del!=null) {
            del(true);        
        }           
	}
	void OnBecameInvisible()
	{
        if (del != null)
        {
            del(false);
        }            
       
	}



}
