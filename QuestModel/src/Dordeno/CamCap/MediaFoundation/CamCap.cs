/*
 * Starts up and shuts down the native capture library; both wrappers turn the native result code
 * into a bool where a non-negative value means success.
 */
using System.Runtime.InteropServices;

namespace Dordeno.CamCap.MediaFoundation
{
	public static class CamCap
	{
		private const string libraryName = "edulabcamcap";

		[DllImport(libraryName, EntryPoint = "ecc_mf_initialize")]
		private static extern long initialize();

		[DllImport(libraryName, EntryPoint = "ecc_mf_finalize")]
		private static extern long finalize();


		public static bool Initialize()
		{
			return (initialize() >= 0);
		}

		public static bool Finalize()
		{
			return (finalize() >= 0);
		}
	}
}
