/*
 * Wraps a native list of stream formats that Device fills through Context. Count and the indexer
 * read the list, and the indexer copies one entry into a new StreamFormat.
 */
using System;
using System.Runtime.InteropServices;

namespace Dordeno.CamCap.MediaFoundation
{
	public class StreamFormatList : IDisposable
	{
		private const string libraryName = "edulabcamcap";

		private readonly IntPtr context;

		[DllImport(libraryName, EntryPoint = "ecc_mf_stream_format_list_create")]
		private static extern IntPtr create();

		[DllImport(libraryName, EntryPoint = "ecc_mf_stream_format_list_delete")]
		private static extern void delete(IntPtr list);

		[DllImport(libraryName, EntryPoint = "ecc_mf_stream_format_list_get_format")]
		private static extern long getFormat(IntPtr list, uint index, IntPtr format);

		[DllImport(libraryName, EntryPoint = "ecc_mf_stream_format_list_get_size")]
		private static extern void getSize(IntPtr list, out uint size);



		public StreamFormatList()
		{
			context = create();
		}

		internal IntPtr Context
		{
			get { return context; }
		}

		public uint Count
		{
			get
			{
				uint size;
				getSize(context, out size);
				return size;
			}
		}

		/// <summary>
		/// Throws IndexOutOfRangeException when i is not below Count, so every index is invalid on
		/// an empty list. The returned format is owned by the caller and must be disposed.
		/// </summary>
		public StreamFormat this[uint i]
		{
			get
			{
				if (i >= Count)
				{
					throw new IndexOutOfRangeException();
				}

				var format = new StreamFormat();
				getFormat(context, i, format.Context);
				return format;
			}
		}

		public void Dispose()
		{
			delete(context);
		}
	}
}
