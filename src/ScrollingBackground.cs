/*
 * Scrolls the renderer's main and bump textures sideways at a constant rate based on elapsed game
 * time.
 */
using UnityEngine;

public class ScrollingBackground : MonoBehaviour
{
	public Renderer rend;
	public float scrollSpeed = 0.1f;

	void Start()
	{
		rend = GetComponent<Renderer>();
	}
	
	void Update()
	{
		// At scrollSpeed 0.1, the offset reaches 1, one full texture width, after ten seconds.
		var offset = Time.time * scrollSpeed;
		rend.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
		rend.material.SetTextureOffset("_BumpMap", new Vector2(offset, 0));
	}
}
