/*
 * Loads assets by relative name from fixed Resources subfolders (Prefabs, Textures, Sound,
 * Materials), and finds shaders by name under a Shaders/ prefix; every method is static.
 */
using UnityEngine;

public class ZpMobileResourceManager : MonoBehaviour {

	static public Object GetObject(string _path) {

		return Resources.Load(string.Format("Prefabs/{0}", _path));
	}

	static public Texture2D GetTexture(string _Path) {
		
		// The as cast yields null when the asset is missing or is not a Texture2D.
		return Resources.Load(string.Format("Textures/{0}", _Path)) as Texture2D;
	}

	static public Object[] GetAudioSources(string _AudioClipPath) {

		return Resources.LoadAll(string.Format("Sound/{0}", _AudioClipPath), typeof(AudioClip));
	}

	static public Object GetAudioSource(string _AudioClipPath) {

		return Resources.Load(string.Format("Sound/{0}", _AudioClipPath), typeof(AudioClip));
	}

	static public Material GetMaterial(string _MaterialPath) {

		return Resources.Load(string.Format("Materials/{0}",_MaterialPath)) as Material;
	}
	
	static public Shader GetShader(string _ShaderPath) {
		
		return Shader.Find(string.Format("Shaders/{0}",_ShaderPath));
	}
}
