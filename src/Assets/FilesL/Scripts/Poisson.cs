/*
 * Picks random rectangles of a scaled picture size inside the bounds given to the constructor, and
 * records each one in pts until Reset clears the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class Poisson : MonoBehaviour {
	float xMin;
	float xMax;
	float yMin;
	float yMax;
	
	List<float[]> pts;
	
	public int picSize_x = 100;
	public int picSize_y = 200;
	
	public Poisson( float x1, float x2, float y1, float y2 )
	{
		xMin = x1;
		xMax = x2;
		yMin = y1;
		yMax = y2;
		pts = new List<float[]>();
	
	}
	
	/// <summary>
	/// Returns {x1, y1, x2, y2} with x2 = x1 + picX and y1 = y2 + picY. Example: scale 0.5 → 50 ×
	/// 100; with xMin 0 and xMax 200, x1 falls in 25..175.
	/// </summary>
	public float[] GetPt( float scale )
	{
		float[] pt = new float[4] ; 
		
		bool ok = false;
		
		float picX = scale * picSize_x;
		float picY = scale * picSize_y;
		
		while( !ok )
		{
			ok = true;

			float x1 = xMin +  Random.Range( picX/2 * 1000f, (xMax - xMin - (picX/2)) * 1000f  ) /1000f;
			float x2, y1;
			float y2 = yMin + Random.Range( picY/2 * 1000f,  (yMax - yMin - (picY/2)) * 1000f ) /1000f;
			
			x2 = x1 + picX;
			y1 = y2 + picY;
			
			
			if( ok )
			{
				pt[0] = x1;
				pt[1] = y1;
				pt[2] = x2;
				pt[3] = y2;
				break;
			}
		}
		
		pts.Add( pt );
		return pt;
	}
	
	public void Reset()
	{
		pts.Clear();			
	}
}
