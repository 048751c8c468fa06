using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Downloads pictures by URL (profile photos, banners) into UITextures and keeps each one for
/// later requests of the same URL until it is destroyed.
/// </summary>
public class ZpDownloadTextureManager : ZpSingleton<ZpDownloadTextureManager>
{
	// A URL whose download has ended; the texture is null when the download failed.
	private Dictionary<string, Texture2D> m_Textures = new Dictionary<string, Texture2D>();

	/// <summary>
	/// Shows the picture of url on target, at once when it is already held; until the download
	/// ends, target shows defaultTexture when one is given. False when there is no URL.
	/// </summary>
	public bool StartDownload(string url, UITexture target, Texture defaultTexture = null)
	{
		if (string.IsNullOrEmpty(url))
		{
			return false;
		}
		Texture2D texture;
		if (m_Textures.TryGetValue(url, out texture) && texture != null)
		{
			target.mainTexture = texture;
			return true;
		}
		if (defaultTexture != null)
		{
			target.mainTexture = defaultTexture;
		}
		StartCoroutine(CoroutineDownload(url, target));
		return true;
	}

	private IEnumerator CoroutineDownload(string url, UITexture target)
	{
		WWW www = new WWW(url);
		yield return www;

		Texture2D texture = string.IsNullOrEmpty(www.error) ? www.texture : null;
		m_Textures[url] = texture;
		if (texture != null && target != null)
		{
			target.mainTexture = texture;
		}
	}

	/// <summary>
	/// True once the download of url has ended.
	/// </summary>
	public bool IsDownloadTexture(string url)
	{
		return m_Textures.ContainsKey(url);
	}

	public void DestroyDownloadTexture()
	{
		foreach (Texture2D texture in m_Textures.Values)
		{
			if (texture != null)
			{
				Destroy(texture);
			}
		}
		m_Textures.Clear();
	}

	public void DestroyDownloadTexture(string url)
	{
		Texture2D texture;
		if (m_Textures.TryGetValue(url, out texture))
		{
			if (texture != null)
			{
				Destroy(texture);
			}
			m_Textures.Remove(url);
		}
	}
}
