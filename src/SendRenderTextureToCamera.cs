/*
 * Outputs m_renderTexture in place of this camera's own rendered image.
 */
using UnityEngine;

public class SendRenderTextureToCamera : MonoBehaviour {
	
	public RenderTexture m_renderTexture = null;
	
	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		{
			Graphics.Blit ( m_renderTexture, destination );
		}
	}
}
