/*
 * Exposes a blur RenderTexture and computes an item's texture offset and size.
 */
using UnityEngine;

public interface syvelinIGui3dCameraBlurController
{
	RenderTexture texture
	{
		get;
	}

	void ComputeTextureBounds(syvelinIGui3dItem item, out Vector2 offset, out Vector2 size);
};
