/*
 * Handles the click events of the parameter editor window. The checkbox handler edits bits in the
 * data object behind the clicked list row. Which bits and which field it edits depend on the
 * toggle buttons that are checked, the row object's class or Typ, and the index of
 * `displayState.ActiveButton`. The save handler builds the parameter bytes from `DeviceTree`, then
 * the constant-parameter bytes, and writes both back to back into one file the user picks. The
 * remaining handlers forward to the `owner` window or to other members of this class. All the
 * handlers share `DeviceTree`, `owner` and `displayState`, and the checkbox handler also sets
 * `IsDirty`.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Win32;
using System.Text;


namespace DeviceConfig
{
    public sealed partial class ParameterEditorWindow : Window
    {
        /// <summary>
        /// Turns one checkbox click into bit edits on the `Tag` of the row's `ListEntry`. A checked
        /// box sets the chosen bits and an unchecked box clears them; the analog toggle works the
        /// other way round. After the edits it refreshes `DetailLabel`.
        /// </summary>
        private void OnFlagCheckBoxClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // The handler acts only while the checkbox has focus, so a click on an unfocused
            // checkbox changes nothing and does not set `IsDirty`.
            if ((sender as System.Windows.Controls.CheckBox).IsFocused)
            {
                // WPF gives an item container `BindingOperations.DisconnectedSource` as its
                // DataContext once the container is detached from its data item. In that case
                // there is no `ListEntry` to edit, so the handler does nothing.
                if ((sender as System.Windows.Controls.CheckBox).DataContext != BindingOperations.DisconnectedSource)
                {
                    // The window is marked dirty before any branch runs, so it is marked even when
                    // no branch below matches the row.
                    this.IsDirty = true;
                    // Computed once from the type properties of the row's `OBJEKTDATA.Typ` and
                    // passed to every `BuildBitMask` call in the three class branches.
                    bool hasBinaryValue = false;
                    if (Telves.Comms.Core.DataFabric.PARAM.DejVlastnostiTypu((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.OBJEKTDATA).Typ).MajiBinarniOkamzitouHodnotu)
                    {
                        hasBinaryValue = true;
                    }
                    else
                    {
                        hasBinaryValue = false;
                    }
                    // The three class tests are separate ifs, not else-ifs, so a `Tag` whose type
                    // passes more than one `JeTridaZdedena` test gets each matching update. Each
                    // mask comes from the class name, `hasBinaryValue` and the index of the active
                    // button.
                    if (Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag.GetType(), "TELVES.COMMS.CORE.DATAFABRIC.PARAM.SYSTEMDATA"))
                    {
                        // Checking ORs the mask into `BitControl`. Unchecking ANDs with 255 minus
                        // the mask, which clears only the mask's bits: a mask of 4 gives 251 and
                        // leaves every other bit as it was.
                        if ((sender as System.Windows.Controls.CheckBox).IsChecked == true)
                        {
                            ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)).BitControl |= this.BuildBitMask("TELVES.COMMS.CORE.DATAFABRIC.PARAM.SYSTEMDATA", hasBinaryValue, this.GetButtonIndex(this.displayState.ActiveButton));
                        }
                        else
                        {
                            ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.SYSTEMDATA)).BitControl &= (byte)(255 - this.BuildBitMask("TELVES.COMMS.CORE.DATAFABRIC.PARAM.SYSTEMDATA", hasBinaryValue, this.GetButtonIndex(this.displayState.ActiveButton)));
                        }
                    }
                    if (Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag.GetType(), "TELVES.COMMS.CORE.DATAFABRIC.PARAM.ZARIZENIDATA"))
                    {
                        // Same set/clear scheme as the SYSTEMDATA branch, using the ZARIZENIDATA
                        // class name in the mask.
                        if ((sender as System.Windows.Controls.CheckBox).IsChecked == true)
                        {
                            ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)).BitControl |= this.BuildBitMask("TELVES.COMMS.CORE.DATAFABRIC.PARAM.ZARIZENIDATA", hasBinaryValue, this.GetButtonIndex(this.displayState.ActiveButton));
                        }
                        else
                        {
                            ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)).BitControl &= (byte)(255 - this.BuildBitMask("TELVES.COMMS.CORE.DATAFABRIC.PARAM.ZARIZENIDATA", hasBinaryValue, this.GetButtonIndex(this.displayState.ActiveButton)));
                        }
                    }
                    // The VELICINADATA mask edit runs only when none of the five detail toggles is
                    // checked. Each of those toggles drives its own bit edit further down instead.
                    if (Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag.GetType(), "TELVES.COMMS.CORE.DATAFABRIC.PARAM.VELICINADATA") && this.DetailToggle7.IsChecked == false && this.ActionFlagToggle.IsChecked == false && this.ControlDeviceToggle.IsChecked == false && this.AnalogValueToggle.IsChecked == false && this.DetailToggle11.IsChecked == false)
                    {
                        if ((sender as System.Windows.Controls.CheckBox).IsChecked == true)
                        {
                            ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).BitControl |= this.BuildBitMask("TELVES.COMMS.CORE.DATAFABRIC.PARAM.VELICINADATA", hasBinaryValue, this.GetButtonIndex(this.displayState.ActiveButton));
                        }
                        else
                        {
                            ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).BitControl &= (byte)(255 - this.BuildBitMask("TELVES.COMMS.CORE.DATAFABRIC.PARAM.VELICINADATA", hasBinaryValue, this.GetButtonIndex(this.displayState.ActiveButton)));
                        }
                    }
                    // This toggle owns the top bit of `BitControl`: checking ORs in 128, and
                    // unchecking ANDs with 127, its complement.
                    if (this.DetailToggle7.IsChecked == true)
                    {
                        if ((sender as System.Windows.Controls.CheckBox).IsChecked == true)
                        {
                            ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).BitControl |= 128;
                        }
                        else
                        {
                            ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).BitControl &= 127;
                        }
                    }
                    // Edits `AkcePriZmene` rather than `BitControl`. The bit value depends on
                    // which of the two toggles is checked.
                    if (this.ActionFlagToggle.IsChecked == true || this.ControlDeviceToggle.IsChecked == true)
                    {
                        // If both toggles are checked, ActionFlagToggle wins and the bit is 2;
                        // otherwise the bit is 4. Clearing uses 255 minus the bit, which is 253 or
                        // 251.
                        byte actionBit = (byte)((this.ActionFlagToggle.IsChecked == true) ? 2 : 4);
                        if ((sender as System.Windows.Controls.CheckBox).IsChecked == true)
                        {
                            // Dispatch order: a ZARIZENIDATA class match comes first. Otherwise
                            // the row's VELICINADATA `Typ` picks the concrete cast: SETPOINT goes
                            // to SETPOINTDATA, the seven listed types go to VELICINABINDATA, and
                            // DIAGNOSTIKA goes to DIAGNOSTIKADATA. Any other `Typ` leaves
                            // `AkcePriZmene` unchanged.
                            if (Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag.GetType(), "TELVES.COMMS.CORE.DATAFABRIC.PARAM.ZARIZENIDATA"))
                            {
                                ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)).AkcePriZmene |= actionBit;
                            }
                            else if (((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).Typ == Telves.Comms.Core.Enums.TYP.SETPOINT)
                            {
                                ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)).AkcePriZmene |= actionBit;
                            }
                            else if (((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).Typ == Telves.Comms.Core.Enums.TYP.DALEKOVY_OVLADAC || ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).Typ == Telves.Comms.Core.Enums.TYP.COUNTDOWN || ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).Typ == Telves.Comms.Core.Enums.TYP.COUNTDOWN_MS || ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).Typ == Telves.Comms.Core.Enums.TYP.INDEX || ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).Typ == Telves.Comms.Core.Enums.TYP.INDEXP || ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).Typ == Telves.Comms.Core.Enums.TYP.PULZ_DB || ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).Typ == Telves.Comms.Core.Enums.TYP.ZPETNA_VAZBA_HOUPALEK)
                            {
                                ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)).AkcePriZmene |= actionBit;
                            }
                            else if (((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).Typ == Telves.Comms.Core.Enums.TYP.DIAGNOSTIKA)
                            {
                                ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA)).AkcePriZmene |= actionBit;
                            }
                        }
                        else
                        {
                            // Mirrors the setting dispatch above with the same type lists. Both
                            // lists must be changed together, or a type could be set and never
                            // cleared.
                            if (Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag.GetType(), "TELVES.COMMS.CORE.DATAFABRIC.PARAM.ZARIZENIDATA"))
                            {
                                ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.ZARIZENIDATA)).AkcePriZmene &= (byte)(255 - actionBit);
                            }
                            else if (((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).Typ == Telves.Comms.Core.Enums.TYP.SETPOINT)
                            {
                                ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.SETPOINTDATA)).AkcePriZmene &= (byte)(255 - actionBit);
                            }
                            else if (((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).Typ == Telves.Comms.Core.Enums.TYP.DALEKOVY_OVLADAC || ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).Typ == Telves.Comms.Core.Enums.TYP.COUNTDOWN || ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).Typ == Telves.Comms.Core.Enums.TYP.COUNTDOWN_MS || ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).Typ == Telves.Comms.Core.Enums.TYP.INDEX || ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).Typ == Telves.Comms.Core.Enums.TYP.INDEXP || ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).Typ == Telves.Comms.Core.Enums.TYP.PULZ_DB || ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).Typ == Telves.Comms.Core.Enums.TYP.ZPETNA_VAZBA_HOUPALEK)
                            {
                                ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINABINDATA)).AkcePriZmene &= (byte)(255 - actionBit);
                            }
                            else if (((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).Typ == Telves.Comms.Core.Enums.TYP.DIAGNOSTIKA)
                            {
                                ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.DIAGNOSTIKADATA)).AkcePriZmene &= (byte)(255 - actionBit);
                            }
                        }
                    }
                    // The sense here is inverted: a checked box clears bit 32 (223 is 255 minus
                    // 32) and an unchecked box sets it.
                    if (this.AnalogValueToggle.IsChecked == true)
                    {
                        // For ANALOG_INPUT rows the bit is in `ANALOGDATA.TypKanalu`, not in
                        // `BitControl`.
                        if (((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).Typ == Telves.Comms.Core.Enums.TYP.ANALOG_INPUT)
                        {
                            if ((sender as System.Windows.Controls.CheckBox).IsChecked == true)
                            {
                                ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)).TypKanalu &= 223;
                            }
                            else
                            {
                                ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.ANALOGDATA)).TypKanalu |= 32;
                            }
                        }
                        // For NUMBER_INPUT and COUNTDOWN_MS rows the same inverted bit 32 is
                        // edited in `BitControl`.
                        if (((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).Typ == Telves.Comms.Core.Enums.TYP.NUMBER_INPUT || ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).Typ == Telves.Comms.Core.Enums.TYP.COUNTDOWN_MS)
                        {
                            if ((sender as System.Windows.Controls.CheckBox).IsChecked == true)
                            {
                                ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).BitControl &= 223;
                            }
                            else
                            {
                                ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).BitControl |= 32;
                            }
                        }
                    }
                    // This toggle owns bit 16 of `BitControl`: checking ORs in 16, and unchecking
                    // ANDs with 239. It is also the only path that runs the three follow-up calls
                    // below.
                    if (this.DetailToggle11.IsChecked == true)
                    {
                        if ((sender as System.Windows.Controls.CheckBox).IsChecked == true)
                        {
                            ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).BitControl |= 16;
                        }
                        else
                        {
                            ((((sender as System.Windows.Controls.CheckBox).DataContext as ListEntry).Tag as Telves.Comms.Core.DataFabric.PARAM.VELICINADATA)).BitControl &= 239;
                        }
                        // Runs `Zmenit` on the device tree, then `ShowErrors`, then `Zmena` for
                        // the active button, in that order, after the bit has changed.
                        this.Zmenit(this.DeviceTree);
                        this.ShowErrors();
                        this.Zmena(this.displayState.ActiveButton, null);
                    }
                    // Every click that passes both guards ends here, so the label shows the result
                    // of `Zkontrolovat` after the edits above.
                    this.DetailLabel.Content = this.Zkontrolovat();
                    return;
                }
            }
        }

        /// <summary>
        /// Delegates to the owner's `RefreshParameters` with a null argument.
        /// </summary>
        private void OnRefreshClick2(object sender, System.Windows.RoutedEventArgs e)
        {
            this.owner.RefreshParameters(null);
        }

        /// <summary>
        /// Starts `ReadDataAsync` with the clicked control as argument.
        /// </summary>
        private void OnLoadClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // The task is stored in a local and not awaited, so the handler returns while the read
            // runs.
            Task<Telves.Comms.Core.Drivers.structReadData> l = this.ReadDataAsync(sender);
        }

        /// <summary>
        /// Writes a project file made of the serialized parameter data followed directly by the
        /// constant-parameter bytes. Nothing in the file marks where one part ends and the other
        /// starts.
        /// </summary>
        private void OnSaveClick(object sender, System.Windows.RoutedEventArgs e)
        {
            
            // Without a loaded device tree, the method only shows the load error.
            if (this.DeviceTree != null)
            {
                this.StoreBuildVersion();
                byte[] props = null;
                Stream vystup = null;
                // `propsEx` carries both the error list and the bytes to save. A null result
                // counts as a failure.
                Telves.Comms.Core.DataFabric.PARAM.PARAMETERSPROPERTY propsEx = this.DeviceTree.CreateParametersProperty(out props);
                // On any failure the method shows each error string on its own line, followed by
                // the `SaveFile` resource text, and writes nothing.
                if (propsEx == null || propsEx.ListStringChyb.Count > 0)
                {
                    string mess = string.Empty;
                    if (propsEx != null)
                    {
                        foreach (string str in propsEx.ListStringChyb)
                        {
                            mess += str + "\n";
                        }
                    }
                    this.owner.ShowMessage(mess + Telves.Comms.Core.DataFabric.PARAM.resourceManager.GetString("SaveFile"));
                }
                else
                {
                    byte[] data = propsEx.ParametersToSaveData;
                    // With no cached constant-parameter array, the constants are serialized into a
                    // 2048-byte scratch buffer. The first two bytes, read as a UInt16 in machine
                    // byte order, give the length to keep. If they read as 320, only the first 320
                    // bytes are copied into `props`.
                    if (this.DeviceTree.KonstParametry.ArrayKonstParametry == null)
                    {
                        byte[] buf = new byte[2048];
                        int i = 0;
                        this.DeviceTree.KonstParametry.GetBytes(buf, ref i);
                        props = new byte[BitConverter.ToUInt16(buf, 0)];
                        Buffer.BlockCopy(buf, 0, props, 0, props.Length);
                    }
                    else
                    {
                        // A cached constant-parameter array is written as it is, without
                        // re-serializing.
                        props = this.DeviceTree.KonstParametry.ArrayKonstParametry;
                    }
                    // With no parameter data the method returns silently, before the dialog opens,
                    // so the user gets no message.
                    if (data == null)
                    {
                        return;
                    }

                    // The dialog starts in the owner's project directory with the owner's project
                    // file name, and offers only the UGWPROJ extension.
                    SaveFileDialog save = new SaveFileDialog();
                    save.InitialDirectory = this.owner.ProjectDirectory;
                    save.FileName = this.owner.ProjectFileName;
                    save.DefaultExt = ".UGWPROJ";
                    save.ValidateNames = true;
                    save.Filter = "TUGW settings *.UGWPROJ | *.UGWPROJ";
                    // `ShowDialog` returns a nullable bool. Only true continues, so cancelling or
                    // closing the dialog writes nothing.
                    if (save.ShowDialog() == true)
                    {
                        try
                        {
                            // `SaveFileDialog.OpenFile` creates or overwrites the chosen file for
                            // writing.
                            if ((vystup = save.OpenFile()) != null)
                            {
                                using (vystup)
                                {
                                    // The order matters: parameter data first, then the constant
                                    // parameters. A reader of the file has to split it at the
                                    // parameter data's length.
                                    vystup.Write(data, 0, data.Length);
                                    vystup.Write(props, 0, props.Length);
                                    vystup.Close();
                                    // The success message appears only after both writes have
                                    // completed.
                                    this.owner.ShowMessage(DeviceCommands.SaveFileOk());
                                }
                            }
                        }

                        catch (Exception ex)
                        {
                            // Any exception from opening or writing the file is shown with its
                            // message after the failure text. The second write runs only if the
                            // first succeeded, so a failure between them leaves a file that holds
                            // only the parameter data.
                            this.owner.ShowError(DeviceCommands.SaveFileFail() + ex.Message);
                        }
                    }
                }
            }
            else
            {
                this.owner.ShowError(DeviceCommands.ParameterErrorLoad());
            }
        }

        /// <summary>
        /// Each of the two buttons forwards to its own owner action, passing the matching owner
        /// target and null. Any other sender does nothing.
        /// </summary>
        private void OnMoveButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sender == this.FirstActionButton)
            {
                this.owner.HandleFirstAction(this.owner.FirstActionTarget, null);
            }
            if (sender == this.HostButton3)
            {
                this.owner.HandleSecondAction(this.owner.SecondActionTarget, null);
            }
        }

        /// <summary>
        /// The two flag buttons call `SelectMatchingTreeNode` with 8 or 16. Any other sender is
        /// ignored.
        /// </summary>
        private void OnFlagButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sender == this.FlagEightButton)
            {
                this.SelectMatchingTreeNode(8);
            }
            if (sender == this.FlagSixteenButton)
            {
                this.SelectMatchingTreeNode(16);
            }
        }
    }
}
