/*
 * Scrolls a named texture on a line or mesh renderer's shared material by an offset that grows
 * with elapsed time.
 */
using UnityEngine;

public class MoveTexture : MonoBehaviour
{
	public Renderer rend;
	public string SubTextureName;

	public Vector2 scrollSpeed = new Vector2(0.5f, 0.0f);

	void Start()
	{
		if (GetComponent<LineRenderer>())
		{
			rend = GetComponent<LineRenderer>();
		}

		// Checked second, so a MeshRenderer wins when both exist; with neither, the inspector
		// value of rend stays.
		if (GetComponent<MeshRenderer>())
		{
			rend = GetComponent<MeshRenderer>();
		}
	}

	//scroll main texture based on time
	void LateUpdate()
	{
		// The offset is absolute, not accumulated: at 4 seconds with speed (0.5, 0) it is (2, 0).
		Vector2 offset = Time.time * scrollSpeed;
		rend.sharedMaterial.SetTextureOffset(SubTextureName, offset);
	}
}
