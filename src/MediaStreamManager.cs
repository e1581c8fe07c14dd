/*
 * Keeps one stream per address in a static dictionary, so every camera view asking for the same
 * url shares one decoder and one texture. GetTexture registers a view with its stream. Update
 * takes at most one frame from each stream per frame and passes it on. OnHideRow stops every
 * stream. Clean destroys them all and drops the dictionary, which GetTexture, Update, OnHideRow
 * or Clean rebuild empty on next use.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MediaStreamManager : MonoBehaviour
{
	private static Dictionary<string, VideoStreaming> streaming = new Dictionary<string, VideoStreaming>();
	
	public static Texture2D GetTexture(string url, syvelinIGui3dEveIPCameraProController item)
	{
		if ( streaming == null )
		{
			streaming = new Dictionary<string, VideoStreaming>();
		}
		
		VideoStreaming controller = null;
		
		// A repeat url reuses the existing stream; the texture returned stays null until that
		// stream's first frame arrives.
		if ( streaming.TryGetValue(url, out controller) )
		{
			controller.addItem(item);
			return controller.Texture;
		}
		
		controller = new VideoStreaming( StreamVideoType.Mjepeg, url);
		streaming.Add(url, controller);
		
		controller.addItem(item);
		
		return controller.Texture;
	}
	
	void Update()
	{
		if ( streaming == null )
		{
			streaming = new Dictionary<string, VideoStreaming>();
		}
		
		// The values are copied first, so the loop doesn't depend on the dictionary staying
		// unchanged while it runs.
		VideoStreaming[] streamCopy = new VideoStreaming[streaming.Values.Count];
		streaming.Values.CopyTo(streamCopy,0);
		
		foreach ( VideoStreaming controller in streamCopy )
		{
			controller.Update();
		}
	}
	
	public static void OnHideRow ()
	{
		if ( streaming == null )
		{
			streaming = new Dictionary<string, VideoStreaming>();
		}
		
		VideoStreaming[] streamCopy = new VideoStreaming[streaming.Values.Count];
		streaming.Values.CopyTo(streamCopy,0);
		
		foreach ( VideoStreaming controller in streamCopy )
		{
			controller.Hide();
		}
	}
	
	public static void Clean ()
	{
		OnDestroy();
	}
	
	static void OnDestroy ()
	{
		if ( streaming == null )
		{
			streaming = new Dictionary<string, VideoStreaming>();
		}
		
		VideoStreaming[] streamCopy = new VideoStreaming[streaming.Values.Count];
		streaming.Values.CopyTo(streamCopy,0);
		
		foreach ( VideoStreaming controller in streamCopy )
		{
			controller.Destroy();
		}
		streaming.Clear();
		streaming = null;
	}
}

class VideoStreaming
{
	private Int32 numeberOfItems = 0;
	
	private syvelin.Video.MjpegStream _mjpeg;
	private Texture2D texture;
	
	private List<syvelinIGui3dEveIPCameraProController> items;
	private Boolean loaderEnabled = true;
	
	public VideoStreaming ( StreamVideoType type, string url)
	{
		switch(type)
		{
		case StreamVideoType.Mjepeg:
			_mjpeg = new syvelin.Video.MjpegStream();
			_mjpeg.onErrorCallback += mjpeg_onError;
			_mjpeg.source = url;
			break;
		}
		
		items = new List<syvelinIGui3dEveIPCameraProController>(0);
	}
	
	private void mjpeg_onError( syvelin.Video.IMjpegStream sender, object info )
	{
		Debug.Log("error: " + info);
	}
	
	public void addItem(syvelinIGui3dEveIPCameraProController item)
	{
		items.Add(item);
		numeberOfItems++;
		// Each registration adds its own removal handler. When the last view is destroyed, the
		// list is replaced and loaderEnabled is reset to true.
		item.onDestroyCamera += delegate(syvelinIGui3dEveIPCameraProController sender) {
			
			items.Remove(sender);
			numeberOfItems--;
			
			if ( numeberOfItems == 0 ) {
				items = new List<syvelinIGui3dEveIPCameraProController>(0);
				loaderEnabled = true;
			}
		};
		
		// Start is called again for every view added, not only the first.
		if ( _mjpeg != null )
			_mjpeg.Start();
	}
	
	public Texture2D Texture
	{
		get {
			return texture;
		}
	}
	
	public syvelin.Video.MjpegStream Stream { get { return _mjpeg; } }
	
	public void Update()
	{
		if ( _mjpeg != null ) {
			
			byte[] jpeg = _mjpeg.DequeueFrame();

			if (jpeg != null)
			{
				// The texture is created 1 by 1, and LoadImage resizes it to each decoded JPEG.
				// Because the same Texture2D object is reused, views already holding it see every
				// new frame.
				if (texture == null)
					texture = new Texture2D(1, 1);
				
				texture.LoadImage(jpeg);
				
				foreach( syvelinIGui3dEveIPCameraProController item in items )
				{
					// Only views still showing their loader are touched: each gets the shared
					// texture if it has none, refreshes and hides its loader, and is left alone
					// after that.
					if ( ! item.loaderIsHide )
					{
						if ( item.cameraTexture == null )
							item.cameraTexture = texture;
						item.Update();
						item.HideLoader();
					}
				}
				loaderEnabled = false;
				
				jpeg = null;
			}
			
		}
	}
	
	public void Destroy()
	{
		_mjpeg.Stop();
		_mjpeg = null;
		
		UnityEngine.Object.Destroy ( texture );
		texture = null;
		
		foreach ( syvelinIGui3dEveIPCameraProController item in items )
		{
			item.onDestroyCamera = null;
		}
		
		items.Clear();
		items = null;
	}
	
	
	public void Hide()
	{
		Debug.Log("hide");
		try {
			_mjpeg.Stop();
		} catch(Exception err) {
			Debug.Log("Hide err : "+err.Message);
		}
	}
	
	
}
