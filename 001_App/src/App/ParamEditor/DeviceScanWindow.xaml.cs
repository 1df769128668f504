/*
 * Lists the FTDI devices attached to the machine and checks whether a chosen device's EEPROM user
 * area carries a valid signature. The constructor first loads the FTD2XX native library matching
 * the process bitness from the parent's DefaultPath. RefreshDevices fills DeviceList through
 * ChipID and reports the count to the parent via retryCount. Selecting a row reads that device's
 * user area with FTDI, verifies it with ClassAppSign and copies the row to the clipboard.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FTD2XX_NET;
using KeyManager;
using FTChipID;

namespace App.ParamEditor
{
  /// <summary>
  /// Interaction logic for DeviceScanWindow.xaml
  /// </summary>
  public sealed partial class DeviceScanWindow : Window
  {
    MainWindow w_Parent;
    int _countAndOne = 0;

    [DllImport("kernel32.dll")]
    private static extern IntPtr LoadLibrary(string dllToLoad);

    public DeviceScanWindow(MainWindow p)
    {
      InitializeComponent();
      w_Parent = p;
      w_Parent.ConfigureWindowLayout(this);
      string dir = w_Parent.DefaultPath;
      string dll;
      // A 64-bit process picks the x64 copy and a 32-bit process the x86 copy, because a process
      // can only load native code of its own bitness.
      if (Environment.Is64BitProcess)
      {
        dll = @"/x64/FTD2XX.DLL";
      }
      else
      { //32-bit process code
        dll = @"/x86/FTD2XX.DLL";
      }
      LoadLibrary(dir + dll);
    }

    public void OnIgnoredCommand(object sender, ExecutedRoutedEventArgs e)
    {
    }

    public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      Close();
    }

    /// <summary>
    /// With returnerror true, any count other than exactly one throws after the list is filled,
    /// before the labels and retryCount are updated; with false every count is accepted.
    /// </summary>
    internal void RefreshDevices(bool returnerror)
    {
      DeviceList.Items.Clear();
      int count = 0;
      string s = "";
      string s1 = "";
      int chipId = 0;
      int locationId = 0;

      try
      {
        // If a ChipIDException is raised inside the loop, count already holds the full number
        // while the list is only partly filled, and that number still reaches retryCount.
        ChipID.GetNumDevices(ref count);
        for (int i = 0; i < count; i++)
        {
          DeviceInfo timing = new DeviceInfo();
          ChipID.GetDeviceSerialNumber(i, ref s, 50);
          timing.Serial = s;
          ChipID.GetDeviceDescription(i, ref s1, 50);
          timing.Description = s1;
          ChipID.GetDeviceLocationID(i, ref locationId);
          // Hex with at least two digits, so 5 gives 0x05 and 300 gives 0x12C.
          timing.LocationID = "0x" + locationId.ToString("X2");
          ChipID.GetDeviceChipID(i, ref chipId);
          timing.ChipID = "0x" + chipId.ToString("X2");
          DeviceList.Items.Add(timing);
        }
      }
      catch (ChipIDException ex)
      {
        w_Parent.ShowError(ex.ToString());
        w_Parent.retryCount = count;
      }


      if (returnerror)
      {
        if (count > 1)
        {
          throw new Exception(CommonCore.Properties.Resources.sPouzeJednaIR + ". " + CommonCore.Properties.Resources.sPocetHlavic + ": " + count.ToString() + ".");
        }
        else if (count == 0)
        {
          throw new Exception(CommonCore.Properties.Resources.sZadnaIR + ".");
        }
      }


      // Counts completed refreshes in this window and is shown beside the device count.
      _countAndOne++;

      CountLabel.Content = CommonCore.Properties.Resources.radkyIRv + _countAndOne.ToString() + CommonCore.Properties.Resources.dostupneIRv + count.ToString() + ".";
      ResultLabel.Content = string.Empty;
      w_Parent.retryCount = count;

    }


    private void StopListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (DeviceList.SelectedItem != null)
      {
        ClassAppSign appSign = new ClassAppSign();
        string serialKey = ((DeviceInfo)DeviceList.SelectedItem).Serial;
        byte[] sign = new byte[21];
        string dev = "NOT SIGN";
        byte[] outdata = ReadUserArea(serialKey);
        // The first byte gives the length of the signed data, and the 21-byte signature follows
        // it. For example, outdata[0] = 30 needs at least 51 bytes: bytes 0..29, including the
        // length byte itself, are the data and bytes 30..50 are the signature.
        int aLength = (outdata.Length > 0) ? outdata[0] : 0;

        if (aLength > 0 && outdata.Length >= aLength + 21)
        {
          Buffer.BlockCopy(outdata, aLength, sign, 0, 21);

          // aLength is the final length - significant length without a sign
          byte[] inputdata = new byte[aLength];
          Buffer.BlockCopy(outdata, 0, inputdata, 0, aLength);
          // Byte 10 of the signed data chooses the variant label, which also ends up in the
          // clipboard text.
          dev = (inputdata[10] == 1) ? "ALLINOne" : "Inbase";

          if (sign.Length == 21)
          {
            if (appSign.RSAHashVerify(inputdata, sign))
              ResultLabel.Content = CommonCore.Properties.Resources.sPodepsanoC + serialKey + CommonCore.Properties.Resources.sVerze + dev;
            else
              ResultLabel.Content = CommonCore.Properties.Resources.sNepodepsanoC + serialKey + CommonCore.Properties.Resources.sNepodepsano;
          }
          else
          {
            w_Parent.ShowError(CommonCore.Properties.Resources.sChybaTempl);
          }

        }
        else
        {
          ResultLabel.Content = CommonCore.Properties.Resources.sNepodepsanoC + serialKey + CommonCore.Properties.Resources.sNepodepsanoTempl;
        }

        // The row is copied as pipe-separated fields, with dev still NOT SIGN when no signed data
        // was found.
        Clipboard.SetText(((DeviceInfo)DeviceList.SelectedItem).Serial + "| " + ((DeviceInfo)DeviceList.SelectedItem).Description + "| " + ((DeviceInfo)DeviceList.SelectedItem).LocationID + "| " + ((DeviceInfo)DeviceList.SelectedItem).ChipID + "| " + dev);
      }
    }

    /// <summary>
    /// Opens the device by serial number and allocates the buffer from the reported user-area size.
    /// The returned array keeps that full size however many bytes the read reports.
    /// </summary>
    public byte[] ReadUserArea(string aTemplate)
    {
      FTDI ftdi = new FTDI();
      ftdi.OpenBySerialNumber(aTemplate);
      uint numBytesAvailable = 0;
      ftdi.EEUserAreaSize(ref numBytesAvailable);
      byte[] readdata = new byte[numBytesAvailable];
      ftdi.EEReadUserArea(readdata, ref numBytesAvailable);
      ftdi.Close();
      return readdata;
    }

    private void Test_button_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        string result = w_Parent.LoadRowsAsText(SearchBox.Text);
        // An empty search box is reported the same way as an empty result, though the lookup has
        // already run.
        if ((result == string.Empty) || (SearchBox.Text == string.Empty))
        {
          w_Parent.ShowMessage(CommonCore.Properties.Resources.sChybaZadano);
        }
        else
        {
          w_Parent.ShowMessage(result);
        }
      }
      catch (Exception ex)
      {
        w_Parent.ShowError(ex.Message);
      }
    }

    private void Refresh_button_Click(object sender, RoutedEventArgs e)
    {
      RefreshDevices(false);
    }
  }

}
