/*
 * Scrolls a texture's offset by uvAnimationRate per second, taking the renderer's material when
 * none is assigned.
 */
using UnityEngine;


public class scrollUv : MonoBehaviour {

	public Material mat;
	public Vector2 uvAnimationRate = new Vector2( 0.0f, 1.0f );
	public string textureName = "_MainTex";

	Vector2 uvOffset = Vector2.zero;

	void Start()
	{
		if( mat == null )
		{
			mat = renderer.material;
		}
	}

	void LateUpdate()
	{
		
			uvOffset += ( uvAnimationRate * Time.deltaTime );
			mat.SetTextureOffset( textureName, uvOffset );
		
	}
}
