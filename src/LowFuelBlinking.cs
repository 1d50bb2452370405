/*
 * Fades this object's GUITexture alpha from 1 to 0 over two seconds; Main schedules Bliking every
 * two seconds, which starts a new fade only while the object is active.
 */
using UnityEngine;
using System.Collections;

public class LowFuelBlinking : MonoBehaviour
{

	
	void Start()
	{
	}
	
	 public IEnumerator Fade(float startLevel, float endLevel, float duration){
 
        // t runs from 0 to 1 at 1/duration per second, so with a 2-second duration each frame adds
        // half of deltaTime.
        float speed = 1.0f / duration;
        float t = 0.0f;
 
        while (t < 1.0f) {
            var val = Mathf.Lerp(startLevel, endLevel, t);
            Color color = gameObject.guiTexture.color;
            color.a = val;
            gameObject.guiTexture.color = color;
            yield return null;
            t += Time.deltaTime * speed;
        }        
        
    }
 void Update ()
	{
		
	}
	public void Bliking()
	{
		if(gameObject.active)
		{
		 
    		StartCoroutine(Fade(1.0f,0.0f,2.0f));
    		
		}
	}
	
	void Main()
	{
		InvokeRepeating("Bliking",0,2);
		
	}
}
