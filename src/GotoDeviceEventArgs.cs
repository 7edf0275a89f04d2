/*
 * Carries the local path chosen with the Go button of the Devices window.
 */
using System;

namespace ExplorerClientApplication
{
	public class GotoDeviceEventArgs : EventArgs
	{
		string DevicePath;
		
		public GotoDeviceEventArgs(string path)
		{
			DevicePath = path;
		}
		
		public string Path
		{
			get
			{
				return DevicePath;
			}
		}
	}
}
