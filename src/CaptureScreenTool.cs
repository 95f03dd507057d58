/*
 * Saves one rendered camera frame as a PNG when asked. Capture stores the file name and callback
 * and turns the component on. Unity then calls OnRenderImage after the next rendered frame. That
 * call shows the frame unchanged, renders a copy through mat, reads it back and writes the file.
 * It then turns itself off and runs the callback.
 */
using UnityEngine;
using System.IO;
using System;

public class CaptureScreenTool : MonoBehaviour
{
	public static CaptureScreenTool Instance{get;protected set;}
	
	void Awake()
	{
		Instance = this;
		
		// Starts disabled so OnRenderImage does no work until Capture is called.
		enabled = false;
	}
	
	[SerializeField]
	private Material mat;
	
	private string mFileName;
	private Action OnCaptureFinish;
	/**
	  @ fileName 不需要后缀
	  **/
	public void Capture(string fileName,Action captureFinish)
	{
		mFileName = fileName;
		OnCaptureFinish = captureFinish;
		enabled = true;
	}
	
	void OnRenderImage(RenderTexture src, RenderTexture dest)
	{
		Graphics.Blit(src,dest);
		RenderTexture tDist = RenderTexture.GetTemporary(src.width,src.height);
		SetMatTilling(src.width,src.height);
		Graphics.Blit(src,tDist,mat);
		SaveCapture(GetRTPixels(tDist), mFileName);
		RenderTexture.ReleaseTemporary(tDist);
		enabled = false;
		CommonFunctions.CallAction(OnCaptureFinish);
	}
	
	void SetMatTilling(int sW,int sH)
	{
		Texture tex = mat.GetTexture("_Glow");
		int w = tex.width;
		int h = tex.height;
		
		// The cast makes the math float. Example: a 1920x1080 frame with a 512x256 _Glow texture
		// gives 1080*512/256/1920 = 1.125 as the vertical scale.
		mat.SetTextureScale("_Glow",new Vector2(1,(float)sH * w / h / sW));
	}
	static Texture2D GetRTPixels(RenderTexture rt) {  
		// Remember currently active render texture   
		RenderTexture currentActiveRT = RenderTexture.active;  
		
		// Set the supplied RenderTexture as the active one  
		RenderTexture.active = rt;  
		
		// Create a new Texture2D and read the RenderTexture image into it   
		Texture2D tex = new Texture2D(rt.width, rt.height);   
		// ReadPixels copies from RenderTexture.active, which is why rt is made active first.
		tex.ReadPixels(new Rect(0, 0, tex.width, tex.height), 0, 0);  
		
		// Restorie previously active render texture  
		RenderTexture.active = currentActiveRT;  
		return tex;  
	}

	static void SaveCapture(Texture2D texture,string fileName)
	{
		// The .png extension is added here, and an existing file of the same name is overwritten.
		string url = Application.persistentDataPath + "/" + fileName + ".png";
		File.WriteAllBytes(url,texture.EncodeToPNG());
	}
}
