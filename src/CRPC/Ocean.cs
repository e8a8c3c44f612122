/*
 * Scrolls the ocean material's bump-map offset by 0.1 per second on both axes and moves the main
 * texture the opposite way at a hundredth of that offset. It also exposes its height and a static
 * reference that Start sets.
 */
using UnityEngine;

namespace CRPC {
public class Ocean : MonoBehaviour {
	public static Ocean MAIN_OCEAN = null;

	Vector2 offset = Vector2.zero;

	// Use this for initialization
	void Start () {
		MAIN_OCEAN = this;
	}

	public float Height
	{
		get{ return transform.position.y; }
	}
	
	// Update is called once per frame
	void Update () {
		offset.x += 0.1f * Time.deltaTime;
		offset.y += 0.1f * Time.deltaTime;
		this.GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", -0.01f * offset);
		this.GetComponent<Renderer> ().material.SetTextureOffset ("_BumpMap", offset);
	}
}

}
