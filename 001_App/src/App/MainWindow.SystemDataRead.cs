/*
 * Reads a device's constant parameters and module information through an ElgasII driver and writes
 * the tree structure and serialized module data into a file under ArchiveFolder.
 * ReadSystemDataAsync gets the constant parameters and then fills CurrentTest, either from cached
 * module bytes or by calling ReadDataOnlyAsync. The nested classes hold the state for driver work.
 * One runs a single command inside a login session and always disconnects afterwards. Another
 * forwards to ExecuteCommand, and the third leaves a driver and channel open on the window.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Telves.Comms.Core;
using Telves.Comms.Core.Communication;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.Drivers.ElgasII;

namespace App {
  public sealed partial class MainWindow : System.Windows.Window {

    /// <summary>
    /// With no device in the request, a command runs first through ExecuteCommandAsync, and its
    /// result becomes the request for the module read; otherwise the caller's request is read
    /// directly.
    /// </summary>
    private async System.Threading.Tasks.Task<Telves.Comms.Core.Drivers.structReadData> ReadDataOnlyAsync(Telves.Comms.Core.Drivers.structReadData request) {
      Telves.Comms.Core.Drivers.structReadData result = new Telves.Comms.Core.Drivers.structReadData();
      if (request.device == null) {
        result = await ExecuteCommandAsync((Telves.Comms.Core.Drivers.ElgasII.COMMAND)2, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NOT_SPECIFIED, null);
        result = ReadDataOnUiThread(result, Telves.Comms.Core.Drivers.ElgasII.COMMAND.READ_DEVICE_MODULY, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NOT_SPECIFIED, null);
      } else {
        result = ReadDataOnUiThread(request, Telves.Comms.Core.Drivers.ElgasII.COMMAND.READ_DEVICE_MODULY, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NOT_SPECIFIED, null);
      }

      // The cast assumes dataObject is a MODULYINFO, so any other type throws
      // InvalidCastException.
      Telves.Comms.Core.DataFabric.PARAM.MODULYINFO moduleInfo = (Telves.Comms.Core.DataFabric.PARAM.MODULYINFO)result.dataObject;
      // The target path joins a string-table prefix, ArchiveFolder, an export name taken from the
      // tree structure and a string-table suffix.
      string text = string.Concat(StringTable.Get(-434692032), ArchiveFolder, GetExportName(Telves.Comms.Core.Drivers.ElgasII.TYPE_NAME_DT.SYSTEMDATAKONST, result.souborDT.treeStructure), StringTable.Get(-434691984));

      // Each section is written only when its data exists, tree first, so the file can end up with
      // neither, one or both sections.
      if (result.souborDT.treeStructure != null) {
        ConfigReader.DropTable(text, StringTable.Get(-434670080));
        ConfigReader.SaveDeviceParameters(text, result.souborDT.treeStructure);
      }

      if (moduleInfo.Data != null) {
        ConfigReader.DropTable(text, StringTable.Get(-434691986));
        ConfigReader.SaveSystemData(text, result.constParam, ((Telves.Comms.Core.DataFabric.EntityFabric)moduleInfo).Serialize().ToArray());
      }

      return result;
    }

    internal async System.Threading.Tasks.Task<Telves.Comms.Core.Drivers.structReadData> ReadSystemDataAsync(Telves.Comms.Core.Drivers.structReadData request, bool hasCachedModule) {
      Telves.Comms.Core.Drivers.structReadData readResult;
      Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATAKONST systemData = null;
      Telves.Comms.Core.Drivers.structReadData systemDataRead = new Telves.Comms.Core.Drivers.structReadData();
      // CurrentTest is cleared first, so that a missing cached buffer leaves it null and forces
      // the live module read below.
      CurrentTest = null;

      // Constant parameters supplied by the caller are used as they are; otherwise they are read,
      // asynchronously when there is no device and on the UI thread when there is one.
      if (request.constParam == null) {
        if (request.device == null) {
          systemDataRead = await ExecuteCommandAsync(Telves.Comms.Core.Drivers.ElgasII.COMMAND.READ_CONST_PARA, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NOT_SPECIFIED, null);
        } else {
          systemDataRead = ReadDataOnUiThread(request, Telves.Comms.Core.Drivers.ElgasII.COMMAND.READ_CONST_PARA, Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND.NOT_SPECIFIED, null);
        }
        systemData = systemDataRead.constParam;
      } else {
        systemData = request.constParam;
      }
      
      // Only devices with Umi_ELCOR3 set go on; every other device ends in an exception with a
      // localized message.
      if (((Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA)systemData).Umi_ELCOR3) {
        if (hasCachedModule) {
          byte[] buffer = GetConfigTable(systemData);
          if (buffer != null) {
            CurrentTest = new ModuleDirectory(buffer);
          }
          buffer = null;
        }
        if (CurrentTest == null) {
          // The original request is passed on, so when it has no device, ReadDataOnlyAsync issues
          // its own command again.
          Telves.Comms.Core.Drivers.structReadData moduleRead = await ReadDataOnlyAsync(request);
          CurrentTest = new ModuleDirectory((Telves.Comms.Core.DataFabric.PARAM.MODULYINFO)moduleRead.dataObject);
        }
        
        // The returned value is systemDataRead, which stays an empty structReadData when the
        // caller supplied constParam.
        readResult = systemDataRead;
      } else {
        throw new System.Exception(Telves.Comms.Core.ResourceString.GetString(StringTable.Get(-434692078)));
      }

      return readResult;
    }

    /// <summary>
    /// Carries the window, channel, command, sub-command, parameter and response for one session,
    /// so ExecuteSession can run them as a unit.
    /// </summary>
    private sealed class DriverSessionClosure {
      public MainWindow owner;
      public Telves.Comms.Core.Communication.ICommunicationChannel channel;
      public Telves.Comms.Core.Drivers.structReadData request;
      public Telves.Comms.Core.Drivers.ElgasII.COMMAND command;
      public Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND subCommand;
      public Telves.Comms.Core.Drivers.structReadData response;
      public object parameter;

      internal void ExecuteSession() {
        Telves.Comms.Core.Drivers.IDeviceDriver driver = default(Telves.Comms.Core.Drivers.IDeviceDriver);
        owner.DispatchProgressUpdate();
        try {
          driver = owner.CreateElgasIIDriver(out channel, request.device);
          ((Telves.Comms.Core.Drivers.ElgasII.ElgasIIDriver)driver).requestFactory.elgasIIDevice.RaiseException = true;
          // Login comes before VanillaExecute and Logout after it; if either throws, Logout is
          // skipped, but finally still disconnects the channel and resets progress.
          driver.Login(command, subCommand);
          response = driver.VanillaExecute(command, subCommand, parameter);
          driver.Logout(command, subCommand);
        } catch (Exception exception) {
          throw exception;
        } finally {
          owner.DisconnectChannel(channel);
          owner.DispatchProgressReset();
        }
      }
    }

    /// <summary>
    /// Bundles a command with its arguments so that ExecuteCommand can be called later through
    /// Invoke.
    /// </summary>
    private sealed class CommandInvocation {
      public MainWindow owner;
      public Telves.Comms.Core.Drivers.ElgasII.COMMAND command;
      public Telves.Comms.Core.Drivers.ElgasII.SUB_COMMAND subCommand;
      public object[] args;

      internal Telves.Comms.Core.Drivers.structReadData Invoke() {
        return owner.ExecuteCommand(command, subCommand, args);
      }
    }

    private sealed class DispatchState {
      public MainWindow owner;
      public Telves.Comms.Core.Drivers.structReadData response;

      internal void SetRaiseException() {
        owner.DispatchProgressUpdate();
        try {
          // The driver and channel are stored on the window, and nothing here disconnects them or
          // resets progress, so both stay open for later calls.
          owner.Driver = owner.CreateElgasIIDriver(out owner.channel, response.device);
          ((Telves.Comms.Core.Drivers.ElgasII.ElgasIIDriver)owner.Driver).requestFactory.elgasIIDevice.RaiseException = true;
        } catch (Exception exception) {
          throw exception;
        }
      }
    }
  }
}
