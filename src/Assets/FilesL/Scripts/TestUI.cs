/*
 * Draws a texture at the screen centre and corners under a GUI matrix scaled and rotated around
 * the screen centre, with a button that toggles between a plain view and a 90-degree one.
 */
using UnityEngine;

public class TestUI : MonoBehaviour {
    public Texture2D texture;
    public float angle;

    private Rect rect;
    private Vector2 pivot;
    private Vector2 scale;

    public bool fixScale;
    public Vector2 size = new Vector2(128, 128);
    private Vector2 pos = new Vector2(0, 0);

	// Use this for initialization
	void Start () {
        UpdateSettings();
	}
	/// <summary>
	/// height holds Screen.width and width Screen.height, so with fixScale the scale is
	/// (Screen.height/Screen.width, Screen.width/Screen.height); at 800×600 that is (0.75, 1.33),
	/// which with a 90° turn maps the screen corners onto each other.
	/// </summary>
	void UpdateSettings()
	{
		pivot = new Vector2(Screen.width/2,Screen.height/2);
		
		float height = Screen.width;
			float width = Screen.height;
		
		if( fixScale )
		{
			scale = new Vector2(width/height, height/width);
		
		}
		else
		{
			scale = new Vector2(1,1);	
		}
	}
    void OnGUI()
    {
		// In the editor it recomputes every frame, following game-view resizing.
		if( Application.isEditor )
		{
			UpdateSettings();	
		}
		// The matrix is restored at the end so later GUI code draws untransformed.
		Matrix4x4 matrixBackup = GUI.matrix;
     
        GUIUtility.ScaleAroundPivot(scale, pivot);
		GUIUtility.RotateAroundPivot(angle, pivot);
		
		GUI.DrawTexture( new Rect( Screen.width/2-30, Screen.height/2-30, 60, 60), texture );
		
		GUI.DrawTexture( new Rect( 0,0, 60, 60), texture );
		GUI.DrawTexture( new Rect( 0,Screen.height-60, 60, 60), texture );
		GUI.DrawTexture( new Rect(Screen.width-60,0, 60, 60), texture );
		GUI.DrawTexture( new Rect(Screen.width-60,Screen.height-60, 60, 60), texture );
		
		
		// Toggles fixScale and the 0/90 angle together.
		if( GUI.Button( new Rect( Screen.width/2-30, Screen.height/2+30, 60, 60 ) , "Swap") )
		{
			
			fixScale = !fixScale;
			
			if( angle == 0 )
			{
				angle = 90.0f;
			}
			else
			{
				angle = 0;
			}
		}
		
		GUI.matrix = matrixBackup;
    }
}
