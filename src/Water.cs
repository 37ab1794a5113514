/*
 * Scrolls this object's main texture sideways by Time.time times scroll_speed each frame. At 0.5,
 * the offset reaches 1 after 2 seconds.
 */
using UnityEngine;

public class Water : MonoBehaviour {

	public Renderer rend;
	public float scroll_speed = 0.5f;

	void Start ()
	{
		rend = GetComponent<Renderer>();
	}
	
	void Update ()
	{
		float offset = Time.time * scroll_speed;
		rend.material.mainTextureOffset = new Vector2(offset, 0f);
	}
}
