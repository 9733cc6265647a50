// Stands in for the Unity engine: a plain stand-in of the engine's WebCamTexture for this project;
// not the engine. The cameras are the binary PPM ("P6") files in EngineHost.CameraFolder: one
// device per file, named by the file name without ".ppm" (front-facing when the name holds
// "front"). A playing camera delivers a frame at its frame rate (requestedFPS, else 30 per second of
// game time) and re-reads its file whenever the file changes, so overwriting the file gives a new frame.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct WebCamDevice
    {
        internal string path;
        public string name { get; internal set; }
        public bool isFrontFacing { get; internal set; }
    }

    public class WebCamTexture : Texture
    {
        string path;
        DateTime stamp;
        long length = -1;
        int updatedFrame = -1;
        float frameTime;
        bool hasFrame;

        public static WebCamDevice[] devices
        {
            get
            {
                string folder = EngineHost.CameraFolder;
                if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder)) return new WebCamDevice[0];
                return Directory.GetFiles(folder)
                    .Where(f => f.EndsWith(".ppm", StringComparison.OrdinalIgnoreCase))
                    .OrderBy(f => f, StringComparer.Ordinal)
                    .Select(f => Path.GetFileNameWithoutExtension(f))
                    .Select(n => new WebCamDevice { name = n, path = Path.Combine(folder, n + ".ppm"), isFrontFacing = n.IndexOf("front", StringComparison.OrdinalIgnoreCase) >= 0 })
                    .ToArray();
            }
        }

        public WebCamTexture() : this("", 0, 0, 0) { }
        public WebCamTexture(string deviceName) : this(deviceName, 0, 0, 0) { }
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight) : this(deviceName, requestedWidth, requestedHeight, 0) { }
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
        {
            this.deviceName = deviceName;
            this.requestedWidth = requestedWidth;
            this.requestedHeight = requestedHeight;
            this.requestedFPS = requestedFPS;
        }

        public string deviceName { get; set; }
        public int requestedWidth { get; set; }
        public int requestedHeight { get; set; }
        public float requestedFPS { get; set; }
        public bool isPlaying { get; private set; }

        // 16 x 16 until the first frame, as in the engine.
        public override int width { get { Poll(); return hasFrame ? w : 16; } set { } }
        public override int height { get { Poll(); return hasFrame ? h : 16; } set { } }

        public bool didUpdateThisFrame { get { Poll(); return isPlaying && updatedFrame == Time.frameCount; } }

        public void Play()
        {
            var all = devices;
            if (all.Length == 0) { Debug.LogError("Cannot start webcam: no camera images in " + EngineHost.CameraFolder); return; }
            WebCamDevice d = string.IsNullOrEmpty(deviceName) ? all[0] : all.FirstOrDefault(x => x.name == deviceName);
            if (d.name == null) { Debug.LogError("Cannot find webcam device " + deviceName + "."); return; }
            if (d.path != path) { path = d.path; length = -1; }
            isPlaying = true;
            Poll();
        }

        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }

        public Color[] GetPixels() { Poll(); return ToColors(px); }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) { Poll(); return ToColors(Block(x, y, blockWidth, blockHeight)); }
        public Color32[] GetPixels32() { Poll(); return (Color32[])px.Clone(); }
        public Color32[] GetPixels32(Color32[] colors)
        {
            Poll();
            if (colors == null || colors.Length != px.Length) return (Color32[])px.Clone();
            Array.Copy(px, colors, px.Length);
            return colors;
        }

        // Reads the device's file when it changed since the last read; a file caught half-written
        // is read again on the next call. An unchanged picture is delivered again once a frame is due.
        void Poll()
        {
            if (!isPlaying || path == null) return;
            var fi = new FileInfo(path);
            if (!fi.Exists) return;
            if (fi.LastWriteTimeUtc == stamp && fi.Length == length)
            {
                if (hasFrame && Time.time - frameTime >= 1f / (requestedFPS > 0 ? requestedFPS : 30)) { frameTime = Time.time; updatedFrame = Time.frameCount; }
                return;
            }
            try { ReadPpm(File.ReadAllBytes(path)); }
            catch (Exception e) when (e is IOException || e is FormatException || e is UnauthorizedAccessException) { return; }
            stamp = fi.LastWriteTimeUtc;
            length = fi.Length;
            hasFrame = true;
            frameTime = Time.time;
            updatedFrame = Time.frameCount;
        }

        void ReadPpm(byte[] d)
        {
            int p = 0;
            Func<string> token = () =>
            {
                while (p < d.Length && (char.IsWhiteSpace((char)d[p]) || d[p] == '#'))
                {
                    if (d[p] == '#') while (p < d.Length && d[p] != '\n') p++;
                    else p++;
                }
                int s = p;
                while (p < d.Length && !char.IsWhiteSpace((char)d[p]) && d[p] != '#') p++;
                return System.Text.Encoding.ASCII.GetString(d, s, p - s);
            };
            if (token() != "P6") throw new FormatException("not a binary PPM (P6)");
            int iw = int.Parse(token()), ih = int.Parse(token()), max = int.Parse(token());
            p++; // the single whitespace after maxval
            if (iw <= 0 || ih <= 0 || max <= 0 || max > 255 || d.Length < p + iw * ih * 3) throw new FormatException("bad or short PPM");
            var frame = new Color32[iw * ih];
            for (int y = 0; y < ih; y++)
                for (int x = 0; x < iw; x++)
                {
                    int o = p + ((ih - 1 - y) * iw + x) * 3;
                    frame[y * iw + x] = new Color32((byte)(d[o] * 255 / max), (byte)(d[o + 1] * 255 / max), (byte)(d[o + 2] * 255 / max), 255);
                }
            w = iw; h = ih; px = frame;
        }
    }
}
