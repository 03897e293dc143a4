// Stand-in for UnityEngine.SystemInfo, read off this machine.
namespace UnityEngine {
	public static class SystemInfo {
		public static readonly string operatingSystem = System.Runtime.InteropServices.RuntimeInformation.OSDescription;
		public static readonly string deviceModel = System.Environment.MachineName;
	}
}
