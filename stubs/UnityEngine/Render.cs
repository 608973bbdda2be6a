// Stand-in for the Unity engine's renderer and sound (not rebuilt): blank placeholders that keep
// sizes, pixels and play time. EncodeToPNG writes a real PNG of the texture's pixels.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat { RGB24, ARGB32 }

    public enum RenderTextureFormat { ARGB32 }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        private Color[] pixels;

        /// <summary>
        /// The format and mipmap arguments are ignored, so pixels are always kept as RGBA floats,
        /// whereas Unity stores the texture in the format given.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format = TextureFormat.ARGB32, bool mipmap = true)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color[] GetPixels()
        {
            return (Color[])pixels.Clone();
        }

        /// <summary>Reads from the active render texture; nothing is rendered, so it reads blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            pixels = new Color[width * height];
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    foreach (float f in new[] { c.r, c.g, c.b, c.a })
                        raw.WriteByte((byte)(Mathf.Max(0, Mathf.Min(1, f)) * 255));
                }
            }
            MemoryStream packed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Fastest, true))
                raw.WriteTo(z);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>A blank texture of the size a PNG's header gives.</summary>
        internal static Texture2D FromPNG(byte[] png)
        {
            return new Texture2D(ReadBigEndian(png, 16), ReadBigEndian(png, 20));
        }

        static int ReadBigEndian(byte[] b, int at)
        {
            return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
        }

        static void BigEndian(byte[] b, int at, long v)
        {
            for (int i = 0; i < 4; i++)
                b[at + i] = (byte)(v >> (24 - 8 * i));
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] name = Encoding.ASCII.GetBytes(type);
            byte[] head = new byte[8];
            BigEndian(head, 0, data.Length);
            name.CopyTo(head, 4);
            uint crc = 0xffffffff;
            foreach (byte[] part in new[] { name, data })
                foreach (byte b in part)
                {
                    crc ^= b;
                    for (int k = 0; k < 8; k++)
                        crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
                }
            byte[] tail = new byte[4];
            BigEndian(tail, 0, ~crc);
            s.Write(head);
            s.Write(data);
            s.Write(tail);
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    /// <summary>A placeholder font whose texture stays blank.</summary>
    public class Font : Object
    {
        public Material material = new Material { mainTexture = new Texture2D(16, 16) };

        public void RequestCharactersInTexture(string characters)
        {
        }
    }

    public class Camera : Behaviour
    {
        public int cullingMask = -1;
        public RenderTexture targetTexture;

        /// <summary>
        /// This copies only the culling mask, whereas Unity's CopyFrom copies all of the other
        /// camera's settings.
        /// </summary>
        public void CopyFrom(Camera other)
        {
            cullingMask = other.cullingMask;
        }

        public void Render()
        {
        }
    }

    public class BoxCollider : Component
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    public class AudioClip : Object
    {
        public float length;

        /// <summary>Stand-in only: a named clip of that many seconds.</summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>Plays for the clip's length of game time.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, minDistance, maxDistance, time;
        public bool loop;
        private float end = -1;

        public bool isPlaying { get { return Time.time < end; } }

        /// <summary>
        /// loop and time are ignored, so even a looping clip stops counting as playing after one
        /// clip length, unlike in Unity.
        /// </summary>
        public void Play()
        {
            end = Time.time + (clip != null ? clip.length : 0);
        }
    }
}
