// Stand-in for Unity's textures, sprites, audio, camera, canvas and 2D body (not Unity itself):
// textures hold real pixels and read and write real PNG files through SkiaSharp; there is no
// sound device or renderer here, so audio sources keep their state and what they played.
using System;
using System.Collections.Generic;
using SkiaSharp;

namespace UnityEngine
{
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

	public class Texture2D : Object
	{
		Color[] pixels;
		public int width { get; private set; }
		public int height { get; private set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;

		public Texture2D (int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
			for (int i = 0; i < pixels.Length; i++) pixels[i] = Color.white;
		}

		public Color[] GetPixels (int x, int y, int blockWidth, int blockHeight)
		{
			var block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				Array.Copy (pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
			return block;
		}

		public void SetPixels (Color[] colors)
		{
			if (colors.Length != pixels.Length) throw new ArgumentException ("Array size must be at least width*height");
			Array.Copy (colors, pixels, pixels.Length);
		}

		public void Apply () { }

		static byte Byte (float f) { return (byte)Math.Round (Mathf.Clamp01 (f) * 255f); }

		// Row 0 is the bottom of the texture, as in Unity.
		public byte[] EncodeToPNG ()
		{
			// Filled as one RGBA buffer: SKBitmap.SetPixel draws each pixel and takes seconds for a screen.
			var rgba = new byte[width * height * 4];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++) {
					Color c = pixels[y * width + x];
					int i = ((height - 1 - y) * width + x) * 4;
					rgba[i] = Byte (c.r); rgba[i + 1] = Byte (c.g); rgba[i + 2] = Byte (c.b); rgba[i + 3] = Byte (c.a);
				}
			using (SKImage image = SKImage.FromPixelCopy (new SKImageInfo (width, height, SKColorType.Rgba8888, SKAlphaType.Unpremul), rgba))
			using (SKData data = image.Encode (SKEncodedImageFormat.Png, 100))
				return data.ToArray ();
		}

		public bool LoadImage (byte[] data)
		{
			using (SKBitmap bitmap = SKBitmap.Decode (data)) {
				if (bitmap == null) return false;
				width = bitmap.Width;
				height = bitmap.Height;
				pixels = new Color[width * height];
				for (int y = 0; y < height; y++)
					for (int x = 0; x < width; x++) {
						SKColor c = bitmap.GetPixel (x, height - 1 - y);
						pixels[y * width + x] = new Color (c.Red / 255f, c.Green / 255f, c.Blue / 255f, c.Alpha / 255f);
					}
				return true;
			}
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get { return rect; } }

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, name = texture.name ?? "" };
		}
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		internal readonly List<string> played = new List<string> ();
		float playingUntil = -1f;

		public bool isPlaying { get { return playingUntil >= 0f && (loop || Time.time < playingUntil); } }

		public void Play ()
		{
			playingUntil = Time.time + (clip == null ? 0f : clip.length);
			played.Add (clip == null ? "" : clip.name);
		}

		public void Pause () { playingUntil = -1f; }

		public void PlayOneShot (AudioClip oneShot, float volumeScale)
		{
			played.Add (oneShot == null ? "" : oneShot.name);
		}
	}

	// A portrait phone seen by an orthographic camera.
	public class Camera : Behaviour
	{
		public float aspect = 9f / 16f;
		public float orthographicSize = 5f;

		public static Camera main {
			get {
				Object[] cameras = FindObjectsOfType (typeof (Camera));
				if (cameras.Length > 0) return (Camera)cameras[0];
				var go = new GameObject ("Main Camera");
				DontDestroyOnLoad (go);
				return go.AddComponent<Camera> ();
			}
		}
	}

	public class Canvas : Behaviour
	{
		public static void ForceUpdateCanvases () { }
	}

	public class Rigidbody2D : Component
	{
		public void MovePosition (Vector2 position) { transform.position = new Vector3 (position.x, position.y, transform.position.z); }
	}
}
