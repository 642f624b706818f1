// Stand-in for Unity's built-in components: AudioSource/AudioClip (playback printed), Animator
// (triggers and states remembered; a clip can call a method when it ends), Camera, renderers,
// ParticleSystem, CircleCollider2D (plain circle overlap) and Texture2D (a real PNG of a blank screen).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using StandIn;

namespace UnityEngine
{
    /// <summary>Placeholder sound: a name, no samples.</summary>
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake;
        /// <summary>
        /// The playback position stays wherever it was set and never advances while playing, unlike
        /// Unity's AudioSource.time.
        /// </summary>
        public float time;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// A disabled or inactive source returns silently here; Unity logs a warning that a
        /// disabled audio source can't play.
        /// </summary>
        public void Play()
        {
            if (!enabled || !gameObject.activeInHierarchy)
                return;
            isPlaying = true;
            StandIn.Log.Add("music", (clip == null ? name : clip.name) + " from " + time.ToString("0.00") + " s");
        }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip sound) { PlayOneShot(sound, 1f); }

        public void PlayOneShot(AudioClip sound, float volumeScale)
        {
            if (!enabled || !gameObject.activeInHierarchy)
                return;
            if (sound == null)
                Debug.Log("PlayOneShot was called with a null AudioClip.");
            else
                StandIn.Log.Add("sound", sound.name);
        }

        void OnEnable()
        {
            if (playOnAwake)
                Play();
        }

        void OnDisable() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        class Clip { public float length; public string endMethod; }

        readonly Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
        public readonly List<string> Triggers = new List<string>();
        public string State;
        public string DefaultState;
        float stateTime;
        bool ended;

        /// <summary>Set up by the scene: a state whose clip lasts that long and may call a method at its end.</summary>
        public void AddClip(string state, float length, string endMethod)
        {
            clips[state] = new Clip { length = length, endMethod = endMethod };
        }

        public void SetTrigger(string name)
        {
            Triggers.Add(name);
            if (clips.ContainsKey(name))
                Play(name);
        }

        public void Play(string stateName)
        {
            State = stateName;
            stateTime = 0;
            ended = false;
        }

        void OnEnable()
        {
            if (DefaultState != null)
                Play(DefaultState);
        }

        void Update()
        {
            stateTime += Time.deltaTime;
            if (State != null && !ended && clips.TryGetValue(State, out Clip c) && stateTime >= c.length)
            {
                ended = true;
                if (c.endMethod != null)
                    gameObject.SendMessage(c.endMethod);
            }
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public Color backgroundColor;

        /// <summary>
        /// Unlike Unity, this does not check that the Camera component is enabled. It gives null if
        /// the first active object tagged MainCamera has no Camera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Runtime.Objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                        return go.GetComponent<Camera>();
                return null;
            }
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class TrailRenderer : Component
    {
        public int sortingOrder;
    }

    public class LineRenderer : Component
    {
        public int sortingOrder;
        public List<Vector3> Points = new List<Vector3>();

        public int positionCount
        {
            get { return Points.Count; }
            set
            {
                while (Points.Count < value) Points.Add(Vector3.zero);
                if (Points.Count > value) Points.RemoveRange(value, Points.Count - value);
            }
        }

        public void SetPosition(int index, Vector3 position) { Points[index] = position; }
    }

    public class ParticleSystem : Component
    {
        public float emissionRate;
        bool emitting = true;

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
        }

        public EmissionModule emission { get { return new EmissionModule { system = this }; } }
    }

    public class Collider2D : Behaviour
    {
        internal virtual bool Overlaps(Collider2D other) { return false; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        /// <summary>
        /// Only the x scale counts here; Unity scales a circle collider by the larger of the
        /// absolute x and y scales.
        /// </summary>
        float WorldRadius { get { return radius * Math.Abs(transform.lossyScale.x); } }

        internal override bool Overlaps(Collider2D other)
        {
            CircleCollider2D circle = other as CircleCollider2D;
            if (circle == null)
                return false;
            Vector3 a = transform.position, b = circle.transform.position;
            float dx = a.x - b.x, dy = a.y - b.y, reach = WorldRadius + circle.WorldRadius;
            return dx * dx + dy * dy <= reach * reach;
        }
    }

    public enum TextureFormat { RGB24 }

    /// <summary>The screen stand-in draws nothing, so a read-back is a blank (black) picture of the screen's size.</summary>
    public class Texture2D : Object
    {
        readonly int width, height;

        /// <summary>
        /// The format and mipChain arguments are ignored.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// The body is empty, so no screen pixels are copied in; Unity reads the given screen
        /// rectangle into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }

        /// <summary>
        /// Every call gives an all-black picture of the texture's size, whatever was drawn or read.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * 3];
                for (int y = 0; y < height; y++)
                    z.Write(row, 0, row.Length);
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] b = new byte[12 + data.Length];
            BigEndian(b, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
            Array.Copy(data, 0, b, 8, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(b, 8 + data.Length, ~crc);
            s.Write(b, 0, b.Length);
        }
    }
}
