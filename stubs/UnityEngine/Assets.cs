// Stand-in for the Unity engine (3.x API): assets and the components that show or play them.
// Resources and asset bundles are read from folders beside the program; nothing is drawn or heard.
using System;
using System.IO;
using StbImageSharp;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		byte[] m_Pixels;

		public int width { get; private set; }
		public int height { get; private set; }

		internal Texture2D(ImageResult image)
		{
			width = image.Width;
			height = image.Height;
			m_Pixels = image.Data;
		}

		/// <summary>
		/// Origin at the bottom left; coordinates are clamped to the texture.
		/// </summary>
		public Color GetPixel(int x, int y)
		{
			x = Math.Clamp(x, 0, width - 1);
			y = Math.Clamp(y, 0, height - 1);
			int i = ((height - 1 - y) * width + x) * 4;
			return new Color(m_Pixels[i] / 255f, m_Pixels[i + 1] / 255f, m_Pixels[i + 2] / 255f, m_Pixels[i + 3] / 255f);
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset(string sText)
		{
			text = sText;
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string sName)
		{
			Shader shader = new Shader();
			shader.name = sName;
			return shader;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Shader shader;
	}

	public class Renderer : Component
	{
		Material m_Material;

		public Material material
		{
			get { return m_Material ?? (m_Material = new Material()); }
		}
	}

	public class BoxCollider : Component
	{
		public Vector3 size;
	}

	public class Camera : Behaviour
	{
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string sName, int nLengthSamples, int nChannels, int nFrequency, bool bStream)
		{
			AudioClip clip = new AudioClip();
			clip.name = sName;
			clip.length = (float)nLengthSamples / nFrequency;
			return clip;
		}

		// The length comes from the wave header: data bytes over bytes per second.
		internal static AudioClip FromWav(byte[] data)
		{
			int nBytesPerSecond = 0;
			for (int i = 12; i + 8 <= data.Length; i += 8 + BitConverter.ToInt32(data, i + 4))
			{
				string sChunk = System.Text.Encoding.ASCII.GetString(data, i, 4);
				if (sChunk == "fmt ")
					nBytesPerSecond = BitConverter.ToInt32(data, i + 16);
				else if (sChunk == "data" && nBytesPerSecond > 0)
					return Create(null, BitConverter.ToInt32(data, i + 4), 1, nBytesPerSecond, false);
			}
			return null;
		}
	}

	/// <summary>
	/// Keeps what it plays and for how long; no sound is made. A looping clip plays until another
	/// is played.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1.0f;
		public bool loop;
		float m_fEndTime;

		/// <summary>
		/// For the host: the clip last started by Play or PlayOneShot.
		/// </summary>
		public AudioClip playedClip { get; private set; }

		public bool isPlaying
		{
			get { return Time.time < m_fEndTime; }
		}

		/// <summary>
		/// Starts the clip over whatever played.
		/// </summary>
		public void Play()
		{
			m_fEndTime = 0;
			Begin(clip);
			if (loop && clip != null)
				m_fEndTime = float.MaxValue;
		}

		/// <summary>
		/// Plays over what plays already.
		/// </summary>
		public void PlayOneShot(AudioClip oneShot)
		{
			Begin(oneShot);
		}

		void Begin(AudioClip played)
		{
			if (played != null)
			{
				playedClip = played;
				m_fEndTime = Math.Max(m_fEndTime, Time.time + played.length);
			}
		}
	}

	public static class Resources
	{
		static string Root
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		/// <summary>
		/// The file with that path and any extension under Resources/; null when absent.
		/// </summary>
		public static Object Load(string sPath)
		{
			return LoadAsset(Root, sPath, typeof(Object));
		}

		internal static Object LoadAsset(string sFolder, string sPath, Type type)
		{
			string sDir = Path.Combine(sFolder, Path.GetDirectoryName(sPath));
			if (!Directory.Exists(sDir))
				return null;
			foreach (string sFile in Directory.GetFiles(sDir, Path.GetFileName(sPath) + ".*"))
			{
				Object asset = LoadFile(sFile);
				if (asset != null && type.IsInstanceOfType(asset))
					return asset;
			}
			return null;
		}

		static Object LoadFile(string sFile)
		{
			Object asset = null;
			switch (Path.GetExtension(sFile).ToLowerInvariant())
			{
			case ".png":
				asset = new Texture2D(ImageResult.FromMemory(File.ReadAllBytes(sFile), ColorComponents.RedGreenBlueAlpha));
				break;
			case ".txt":
			case ".xml":
			case ".bytes":
				asset = new TextAsset(File.ReadAllText(sFile));
				break;
			case ".wav":
				asset = AudioClip.FromWav(File.ReadAllBytes(sFile));
				break;
			}
			if (asset != null)
				asset.name = Path.GetFileNameWithoutExtension(sFile);
			return asset;
		}
	}

	/// <summary>
	/// Reads a local bundle: "file://" and a folder of files.
	/// </summary>
	public class WWW : IDisposable
	{
		public AssetBundle assetBundle { get; private set; }

		public WWW(string sUrl)
		{
			string sFolder = sUrl.StartsWith("file://") ? sUrl.Substring("file://".Length) : sUrl;
			if (Directory.Exists(sFolder))
				assetBundle = new AssetBundle(sFolder);
		}

		public void Dispose()
		{
		}
	}

	public class AssetBundle : Object
	{
		string m_sFolder;

		internal AssetBundle(string sFolder)
		{
			m_sFolder = sFolder;
		}

		public Object Load(string sName, Type type)
		{
			return m_sFolder == null ? null : Resources.LoadAsset(m_sFolder, sName, type);
		}

		/// <summary>
		/// What was loaded stays; later loads give null.
		/// </summary>
		public void Unload(bool bUnloadAllLoadedObjects)
		{
			m_sFolder = null;
		}
	}
}
