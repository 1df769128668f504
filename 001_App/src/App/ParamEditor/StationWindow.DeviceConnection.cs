/*
 * Nests a struct pairing a device driver with its communication channel, and a bool-returning
 * progress delegate, inside the window class.
 */
using System.Windows;
using System.Windows.Markup;
using Telves.Comms.Core.Communication;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;

namespace App.ParamEditor
{
	public sealed partial class StationWindow : Window, IComponentConnector
	{
		/// <summary>
		/// Copies of this struct still share the same driver and channel objects.
		/// </summary>
		public struct DeviceConnection
		{
			public IDeviceDriver Driver;

			public ICommunicationChannel Channel;
		}

		public delegate bool ProgressFilterHandler(object sender, MyProgressChangedEventArgs e);
	}
}
