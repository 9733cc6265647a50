/*
 * Owns a native list of capture devices and hands out Device objects filled from it by index.
 * Update refreshes the native list, Length reads its size, and Dispose releases it.
 */
using System;
using System.Runtime.InteropServices;

namespace Dordeno.CamCap.MediaFoundation
{
	public class DeviceList : IDisposable
	{
		private const string libraryName = "edulabcamcap";

		private readonly IntPtr context;

		[DllImport(libraryName, EntryPoint = "ecc_mf_device_list_create")]
		private static extern IntPtr create();

		[DllImport(libraryName, EntryPoint = "ecc_mf_device_list_delete")]
		private static extern void delete(IntPtr list);

		[DllImport(libraryName, EntryPoint = "ecc_mf_device_list_update")]
		private static extern long update(IntPtr list);

		[DllImport(libraryName, EntryPoint = "ecc_mf_device_list_get_device")]
		private static extern long getDevice(IntPtr list, uint index, IntPtr device);

		[DllImport(libraryName, EntryPoint = "ecc_mf_device_list_get_size")]
		private static extern void getSize(IntPtr list, out uint size);


		public DeviceList()
		{
			context = create();
		}

    public int Length
		{
			get
			{
				uint size;
				getSize(context, out size);
				return (int)size;
			}
		}

    /// <summary>
    /// Throws IndexOutOfRangeException when i is not below Length. Each access creates a new Device
    /// that native code fills and that the caller must dispose.
    /// </summary>
    public Device this[uint i]
		{
			get
			{
				if (i >= Length)
				{
					throw new IndexOutOfRangeException();
				}

				Device device = new Device();
				getDevice(context, i, device.Context);
				return device;
			}
		}

		public void Dispose()
		{
			delete(context);
		}

		public bool Update()
		{
			// A non-negative native result counts as success.
			return (update(context) >= 0);
		}
	}
}
