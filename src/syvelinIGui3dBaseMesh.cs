/*
 * Mesh contract for a 3D GUI element. It exposes its GameObject, Transform and Mesh. It has
 * settable size, scale, empty and transparent flags, color, alpha and mask colors with a mask
 * weight, and transparency. Textures can come from an image, a webcam or a render target, with two
 * UV sets, texture size and offset, and UV rotation.
 */
using UnityEngine;

public interface syvelinIGui3dBaseMesh
{
	GameObject 			gameObject
	{
		get;
	}

	Transform 			transform
	{
		get;
	}


	Vector3 			size
	{
		get;
        set;
	}

	Vector3 			scale
	{
		get;
        set;
    }

    bool				isEmpty
	{
		get; 
		set;
	}

	bool				isTrasparent
	{
		get; 
		set;
	}

	Color				color
	{
		get; 
		set;
	}

	Color				alphaColor
	{
		get; 
		set;
	}

    Color               maskColor
	{
        get;
        set;
	}

    float               maskColorWeight
	{
        get;
        set;
	}

	float 				transparency
	{
		get; 
		set;
	}

	Texture2D 			texture
	{
		get; 
		set;
	}

    WebCamTexture       textureWebCam
    {
        get;
        set;
        
    }

	RenderTexture 		textureRender
	{
		get; 
		set;
	}

	Vector2[]			uv
	{
		get; 
		set;
	}

	Vector2[]			uv1
	{
		get; 
		set;
	}

	Vector2				textureSize
	{
		get; 
		set;
	}

	Vector2				textureOffset
	{
		get; 
		set;
	}

	Mesh				mesh
	{
		get;
	}

	void				RotateUV(float eulerAngle);
	
	void				Update();
};
