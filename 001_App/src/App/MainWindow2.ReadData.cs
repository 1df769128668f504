/*
 * Packs a read request into a fresh ReadDataBuilder and runs its BuildReadData on a task,
 * returning that task.
 */
using System;
using System.CodeDom.Compiler;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Telves.Comms.Core;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App
{
public sealed partial class MainWindow2 : Window, System.Windows.Markup.IComponentConnector
{
	private Task<structReadData> ReadDataAsync(COMMAND command, SUB_COMMAND subCommand, object[] args, Telves.Comms.Driver.DriverConnection handler)
	{
		// Each call builds its own builder, so overlapping reads share no request state.
		ReadDataBuilder builder = new ReadDataBuilder();
		builder.owner = this;
		builder.command = command;
		builder.subCommand = subCommand;
		builder.parameters = args;
		builder.progress = handler;
		// The task is returned without waiting; callers await it for the structReadData.
		return Task.Factory.StartNew(new Func<structReadData>(builder.BuildReadData));
	}
}
}
