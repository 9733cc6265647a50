/*
 * Wraps one native stream format handle and reads its resolution and frame rate from native code
 * on every property access. Instances start empty and are filled by Device or StreamFormatList
 * through Context; Dispose releases the handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Dordeno.CamCap.MediaFoundation
{
	public class StreamFormat : IDisposable
	{
		private const string libraryName = "edulabcamcap";

		private readonly IntPtr context;

		[DllImport(libraryName, EntryPoint = "ecc_mf_stream_format_create")]
		private static extern IntPtr create();

		[DllImport(libraryName, EntryPoint = "ecc_mf_stream_format_delete")]
		private static extern void delete(IntPtr format);

		[DllImport(libraryName, EntryPoint = "ecc_mf_stream_format_get_resolution")]
		private static extern long getResolution(IntPtr format, out uint width, out uint height);

		[DllImport(libraryName, EntryPoint = "ecc_mf_stream_format_get_frame_rate")]
		private static extern long getFrameRate(IntPtr format, out uint frameRate);


		public StreamFormat()
		{
			context = create();
		}

		internal IntPtr Context
		{
			get { return context; }
		}

		public uint FrameRate
		{
			get
			{
				uint result;
				getFrameRate(context, out result);
				return result;
			}
		}

		/// <summary>
		/// Height and Width each make a separate native call that returns both dimensions and keep
		/// only one; the native result codes are ignored.
		/// </summary>
		public uint Height
		{
			get
			{
				uint width;
				uint height;
				getResolution(context, out width, out height);
				return height;
			}
		}

		public uint Width
		{
			get
			{
				uint width;
				uint height;
				getResolution(context, out width, out height);
				return width;
			}
		}

		public void Dispose()
		{
			delete(context);
		}
	}
}
