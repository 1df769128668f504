/*
 * Asks the user to confirm, then awaits a read through ilp and returns whether it ran;
 * hcb.DetailView.hde is cleared on both paths.
 */
using a;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Telves.Comms.Core.DataFabric;
using Telves.Comms.Core.Drivers;

namespace App.Resources
{
	public sealed partial class DetailPage : Window, IComponentConnector, IStyleConnector
	{
		internal async Task<bool> ConfirmAndReadAsync()
		{
			// When hde is false the prompt is skipped and the call counts as declined.
			bool confirmed = hde && hcb.PromptUser(string.Concat(Title, am.la(-1429794043), dje_q2NK6XPPHVSXRDT47SGC2H42VR3AW45BARCTQQ4GTSTWBJQ3B2DEA_ejd.dje_qSSBXCFW7T88NSA9PRUFV3Y2RL3_ejd, am.la(-1429779020))) == PARAM.EventReturn.OK;
			if (!confirmed)
			{
				hcb.DetailView.hde = false;
				return false;
			}
			structReadData readData = await ilp(ilg);
			hcb.DetailView.hde = false;
			return true;
		}
	}
}
