using UnityEngine;

/// <summary>
/// MeshBar.cs
/// Controls the uv of a loading bar mesh.
/// </summary>
public class MeshBar : MonoBehaviour
{
	
	/*******************************************
	* VARIABLES                                *
	*******************************************/
	private Mesh mesh;
	
	private float startPos;
	private float range;
	private Vector3[] verts;
	private bool initialized = false;

	private Material barMat;		// The material with the slider that changes
	public Transform bar;
	private Vector3 initialBarScale;
	private Vector3 currentBarScale;
		
    /*********************************************
    * FUNCTIONS - Control                        *
    *********************************************/
    // Called before the first frame
	private void Awake()
	{
		if (!initialized)
		{
			Init();
		}
	}
	
	private void Init()
	{
		bar = transform;
		barMat = bar.renderer.material;
		currentBarScale = initialBarScale = bar.localScale;
		initialized = true;
	}
	
	public void SetProgress(float progress)
	{
		if (!initialized)
		{
			Init();
		}
		
		// Scale bar
		currentBarScale.x = initialBarScale.x * progress;
		bar.localScale = currentBarScale;
		
		barMat.mainTextureScale = new Vector2(progress, 1);
	}
	
}
