/*
 * Wraps one native capture device: it exposes the device's name, link and stream formats, picks
 * the closest supported resolution and frame rate, and streams frames into a Unity texture. Play
 * allocates two equal byte buffers and starts a background thread that reads each frame into the
 * back buffer and swaps it to the front under bufferLock. Update, called from the main thread,
 * uploads the front buffer to the texture when a new frame is flagged. Stop signals the thread
 * through State, joins it and releases the buffers, so Play and Stop must alternate.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Debug = UnityEngine.Debug;
using Texture2D = UnityEngine.Texture2D;
using TextureFormat = UnityEngine.TextureFormat;

namespace Dordeno.CamCap.MediaFoundation
{
    public class Device : IDisposable
    {
        private const string libraryName = "edulabcamcap";

        public enum PlaybackState
        {
            Stopped,
            Playing,
            Stopping
        }

        /// <summary>
        /// Native device handle created in the constructor and released only by Dispose; DeviceList
        /// writes device data into it through Context.
        /// </summary>
        private readonly IntPtr context;
        private Texture2D playbackTexture;
        private Thread playbackThread;
        /// <summary>
        /// The front buffer holds the latest complete frame for Update, and the back buffer
        /// receives the frame being read. Both are width*height*3 bytes, so 640x480 gives 921600.
        /// </summary>
        private byte[] frontBuffer;
        private byte[] backBuffer;
        private int frameRate = 30;
        /// <summary>
        /// Set by the playback thread after a swap and cleared by Update after the upload, so each
        /// frame is uploaded at most once; it is read and written only under bufferLock.
        /// </summary>
        private bool isFrontBufferReady;
        private object bufferLock = new object();

        /// <summary>
        /// Also serves as the stop signal, because the playback thread loops only while this is
        /// Playing.
        /// </summary>
        private PlaybackState state;

        [DllImport(libraryName, EntryPoint = "ecc_mf_device_create")]
        private static extern IntPtr create();

        [DllImport(libraryName, EntryPoint = "ecc_mf_device_delete")]
        private static extern void delete(IntPtr device);

        [DllImport(libraryName, EntryPoint = "ecc_mf_device_get_name")]
        private static extern long getName(IntPtr device, out IntPtr name);

        [DllImport(libraryName, EntryPoint = "ecc_mf_device_get_link")]
        private static extern long getLink(IntPtr device, out IntPtr link);

        [DllImport(libraryName, EntryPoint = "ecc_mf_device_enable")]
        private static extern long enable(IntPtr device);

        [DllImport(libraryName, EntryPoint = "ecc_mf_device_disable")]
        private static extern void disable(IntPtr device);

        [DllImport(libraryName, EntryPoint = "ecc_mf_device_get_stream_format")]
        private static extern long getStreamFormat(IntPtr device, IntPtr format);

        [DllImport(libraryName, EntryPoint = "ecc_mf_device_set_stream_format")]
        private static extern long setStreamFormat(IntPtr device, IntPtr format);

        [DllImport(libraryName, EntryPoint = "ecc_mf_device_get_stream_format_list")]
        private static extern long getStreamFormatList(IntPtr device, IntPtr list);

        [DllImport(libraryName, EntryPoint = "ecc_mf_device_read_frame")]
        private static extern long readFrame(IntPtr device, IntPtr data);

        /// <summary>
        /// Allocates an empty native device object; other code fills it, as DeviceList's indexer
        /// does by passing Context to native code.
        /// </summary>
        public Device()
        {
            context = create();
        }

        /// <summary>
        /// Exposes the native handle inside the assembly so native calls from other classes can
        /// write into this device.
        /// </summary>
        internal IntPtr Context
        {
            get { return context; }
        }

        public string Link
        {
            // Native code returns a pointer to a UTF-16 string, which is copied into a managed
            // string; the native result code is ignored.
            get
            {
                IntPtr ptr;
                getLink(context, out ptr);
                return Marshal.PtrToStringUni(ptr);
            }
        }

        public string Name
        {
            get
            {
                IntPtr ptr;
                getName(context, out ptr);
                return Marshal.PtrToStringUni(ptr);
            }
        }

        /// <summary>
        /// The getter returns a new StreamFormat that native code fills; the caller owns it and
        /// must dispose it. The setter passes the given format's handle to native code to apply.
        /// </summary>
        public StreamFormat StreamFormat
        {
            get
            {
                StreamFormat result = new StreamFormat();
                getStreamFormat(context, result.Context);
                return result;
            }
            set { setStreamFormat(context, value.Context); }
        }

        /// <summary>
        /// Each read builds a new native list that the caller must dispose, as
        /// SetResolutionAndFrameRate does with using.
        /// </summary>
        public StreamFormatList StreamFormatList
        {
            get
            {
                StreamFormatList result = new StreamFormatList();
                getStreamFormatList(context, result.Context);
                return result;
            }
        }

        public void Disable()
        {
            Debug.Log("Disable");
            disable(context);
        }

        public void Dispose()
        {
            Debug.Log("Dispose");
            // The class has no finalizer, so the native device is released only here.
            delete(context);
        }

        public bool Enable()
        {
            return (enable(context) >= 0);
        }

        public bool ReadFrame(byte[] data)
        {
            // Pinning stops the garbage collector from moving the array while native code writes a
            // frame into it. The array must already hold a full frame, which Play ensures for its
            // two buffers.
            GCHandle dataHandle = GCHandle.Alloc(data, GCHandleType.Pinned);
            long result = readFrame(context, dataHandle.AddrOfPinnedObject());
            // Freed right after the native call so the array does not stay pinned.
            dataHandle.Free();
            return (result >= 0);
        }

        /// <summary>
        /// Picks the closest supported format and applies it through the StreamFormat setter. An
        /// empty format list returns early and leaves the current format unchanged.
        /// </summary>
        public void SetResolutionAndFrameRate(uint width, uint height, uint frameRate)
        {
            using (StreamFormatList formatList = StreamFormatList)
            {
                if (formatList.Count == 0)
                {
                    return;
                }

                // Maps each resolution to its offered frame rates, and each frame rate to that
                // format's position in formatList.
                IDictionary<Resolution, IDictionary<uint, uint>> index = CreateIndex(formatList);

                Resolution bestResolution = FindBestResolution(index.Keys, new Resolution(width, height));
                // The frame rate is chosen only from those offered at the chosen resolution.
                uint bestFrameRate = FindBestFrameRate(index[bestResolution].Keys, frameRate);

                // The chosen format is disposed once the setter has handed it to native code; the
                // list is disposed when the outer using ends.
                using (StreamFormat format = formatList[index[bestResolution][bestFrameRate]])
                {
                    StreamFormat = format;
                }
            }
        }

        /// <summary>
        /// Builds a map from resolution to (frame rate to list index). When two entries share both
        /// resolution and frame rate, the later index overwrites the earlier one.
        /// </summary>
        private static IDictionary<Resolution, IDictionary<uint, uint>> CreateIndex(StreamFormatList formatList)
        {
            IDictionary<Resolution, IDictionary<uint, uint>> index = new Dictionary<Resolution, IDictionary<uint, uint>>();

            for (uint i = 0; i < formatList.Count; i++)
            {
                using (StreamFormat format = formatList[i])
                {
                    Resolution resolution = new Resolution(format.Width, format.Height);
                    if (!index.ContainsKey(resolution))
                    {
                        index[resolution] = new Dictionary<uint, uint>();
                    }
                    index[resolution][format.FrameRate] = i;
                }
            }

            return index;
        }

        /// <summary>
        /// Returns the smallest rate at or above requested, or the largest rate if all are below
        /// it; an empty collection returns 0. For requested 30 over 15, 60 and 30: best goes 0 to
        /// 15 and then 15 to 60, since best is still under the request and the candidate is larger.
        /// Then 30 replaces 60 because it meets the request and is lower.
        /// </summary>
        private uint FindBestFrameRate(ICollection<uint> supported, uint requested)
        {
            uint bestFrameRate = 0;

            foreach (uint frameRate in supported)
            {
                if (bestFrameRate < requested && bestFrameRate < frameRate ||
                    requested <= frameRate && frameRate < bestFrameRate)
                {
                    bestFrameRate = frameRate;
                }
            }

            return bestFrameRate;
        }

        /// <summary>
        /// Applies the same rule as FindBestFrameRate using Resolution's ordering, starting from
        /// 0x0. For requested 1280x720 over 640x480, 1920x1080 and 1280x720: best becomes 640x480,
        /// then 1920x1080 because it is larger while best is still below the request. Finally
        /// 1280x720 wins because it meets the request and is smaller than 1920x1080.
        /// </summary>
        private Resolution FindBestResolution(ICollection<Resolution> supported, Resolution requested)
        {
            Resolution bestResolution = new Resolution();

            foreach (Resolution resolution in supported)
            {
                if (bestResolution < requested && bestResolution < resolution ||
                    requested <= resolution && resolution < bestResolution)
                {
                    bestResolution = resolution;
                }
            }

            return bestResolution;
        }



        /// <summary>
        /// Width and height pair used as a dictionary key. Key equality falls back to
        /// ValueType.Equals, which compares both fields, while GetHashCode is overridden.
        /// </summary>
        private struct Resolution
        {
            private readonly uint height;
            private readonly uint width;

            public Resolution(uint width, uint height)
            {
                this.height = height;
                this.width = width;
            }

            public uint Height
            {
                get { return height; }
            }

            public uint Width
            {
                get { return width; }
            }

            /// <summary>
            /// True when neither dimension is larger and at least one is smaller. For example,
            /// 640x480 &lt; 640x720 is true, while 1920x600 and 1280x720 are neither &lt; nor &gt;
            /// each other.
            /// </summary>
            public static bool operator <(Resolution lhs, Resolution rhs)
            {
                return lhs.Width <= rhs.Width && lhs.Height < rhs.Height ||
                       lhs.Width < rhs.Width && !(lhs.Height > rhs.Height);
            }

            /// <summary>
            /// True when neither dimension is larger, which includes equal sizes.
            /// </summary>
            public static bool operator <=(Resolution lhs, Resolution rhs)
            {
                return lhs.Width <= rhs.Width && !(lhs.Height > rhs.Height);
            }

            /// <summary>
            /// Mirrors &lt; and &lt;=; C# requires these comparison operators to be declared in
            /// pairs.
            /// </summary>
            public static bool operator >(Resolution lhs, Resolution rhs)
            {
                return lhs.Width >= rhs.Width && lhs.Height > rhs.Height ||
                       lhs.Width > rhs.Width && !(lhs.Height < rhs.Height);
            }

            public static bool operator >=(Resolution lhs, Resolution rhs)
            {
                return lhs.Width >= rhs.Width && !(lhs.Height < rhs.Height);
            }

            /// <summary>
            /// Shifts the width left four bits and ORs in the height; for example, 640x480 gives
            /// 10240 | 480 = 10720.
            /// </summary>
            public override int GetHashCode()
            {
                return (((ulong)Width) << 4 | Height).GetHashCode();
            }
        }





        public Texture2D Texture
        {
            get { return playbackTexture; }
            private set { playbackTexture = value; }
        }

        public PlaybackState State
        {
            get { return state; }
            private set { state = value; }
        }

        /// <summary>
        /// Returns false unless the device is Stopped. State is set to Playing before the thread
        /// starts, so the loop condition already holds when the thread first checks it.
        /// </summary>
        public bool Play()
        {
            Debug.Log("Play");

            if (State != PlaybackState.Stopped)
            {
                return false;
            }

            State = PlaybackState.Playing;

            using (StreamFormat format = StreamFormat)
            {
                // The texture and buffers are sized from the current stream format, so the format
                // must be set before Play; RGB24 matches the three bytes per pixel.
                playbackTexture = new Texture2D((int)format.Width, (int)format.Height, TextureFormat.RGB24, false);

                int size = (int)(format.Width * format.Height) * 3; // 24 bpp
                frontBuffer = new byte[size];
                backBuffer = new byte[size];
                isFrontBufferReady = false;

                // The per-frame sleep becomes 1000/frameRate ms by integer division; at 30 fps
                // that is 33 ms.
                frameRate = (int)format.FrameRate;
            }

            playbackThread = new Thread(PlaybackLoop);
            playbackThread.Start();

            return true;
        }

        /// <summary>
        /// Must run on Unity's main thread, since texture upload calls are main-thread only; call
        /// it each frame while playing.
        /// </summary>
        public void Update()
        {
            lock (bufferLock)
            {
                if (isFrontBufferReady)
                {
                    playbackTexture.LoadRawTextureData(frontBuffer);
                    playbackTexture.Apply();
                    isFrontBufferReady = false;
                }
            }
        }

        public void Stop()
        {
            Debug.Log("Stop");

            // Setting Stopping ends the loop after its current read and sleep, and Join waits for
            // that so the buffers are not cleared while the thread uses them. Requires an earlier
            // Play, since playbackThread is joined directly.
            State = PlaybackState.Stopping;
            playbackThread.Join();
            playbackThread = null;
            playbackTexture = null;
            frontBuffer = null;
            backBuffer = null;
            isFrontBufferReady = false;
            State = PlaybackState.Stopped;
        }

        private void PlaybackLoop()
        {
            while (State == PlaybackState.Playing)
            {
                // The read happens outside the lock so Update can upload the front buffer at the
                // same time; only the swap is locked.
                ReadFrame(backBuffer);
                lock (bufferLock)
                {
                    // Swapping references avoids copying the frame. If Update has not uploaded the
                    // previous front buffer, that frame becomes the next read target and is
                    // skipped.
                    byte[] temp = frontBuffer;
                    frontBuffer = backBuffer;
                    backBuffer = temp;
                    isFrontBufferReady = true;
                }
                Thread.Sleep(1000 / frameRate);
            }
        }
    }
}
