/*
 * Refreshes the parameter editor's detail area for the node selected in DeviceTree, and opens
 * modal editors for map-like items. UpdateSelectedNode runs only at service access level with a
 * node selected. It resets the panels, then switches on the node's Typ to show a type-specific set
 * of fields, filled from the node's Tag cast to the matching data class. After the switch it adds
 * more panels according to which classes the Tag inherits, so one node can get several blocks; it
 * finishes by storing the Tag in EditedObject and refreshing the parameter grid. EditMapItem opens
 * one dialog per map type and records in the shared mapChanged field whether the dialog returned
 * true.
 */
using System;
using System.Windows;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace App.DeviceEditor
{
  public sealed partial class ParameterEditorWindow : Window
  {
    /// <summary>
    /// Every step reads DeviceTree.SelectedNode.Tag directly, and each cast assumes the Tag's
    /// runtime class matches its Typ, or it throws InvalidCastException. Order matters: the reset
    /// comes first, then the type switch, then the inheritance blocks. Later blocks can overwrite
    /// visibility set in the switch; for example, ValueWrapPanel is set Visible again for any Tag
    /// inheriting OBJEKTDATA.
    /// </summary>
    private void UpdateSelectedNode()
    {
      // At any other access level, or with nothing selected, the method returns before touching
      // any panel, so the previous display stays as it was.
      bool podminka = presenter.CurrentAccessLevel == AccessMode.AccessLevel.Service
                      && DeviceTree.SelectedNode != null;
      if (!podminka)
      {
        return;
      }
      // Runs on the selected node before any panel is reset or filled.
      Urceni_parametru_v_aktualnim_poli(DeviceTree.SelectedNode);
      // DetailPanel stays collapsed unless the Tag inherits ODPOJITELNEPOLEDATA, which makes it
      // visible again below.
      DetailPanel.Visibility = Visibility.Collapsed;
      Skryti_prvku();
      ContentScroller.Visibility = Visibility.Visible;
      ContentScroller.IsEnabled = true;
      // The group header always shows the selected node's text, whatever the type.
      DetailsGroup.Header = DeviceTree.SelectedNode.Text;

      // A Typ with no case here gets no type-specific fields, only the reset above and the
      // inheritance blocks below. Several Typ values share one handler; for example, CITAC_K and
      // CITAC_MAX both cast to CITACDATA.
      switch (DeviceTree.SelectedNode.Tag.Typ)
      {
        case TYP.CITAC_K:
        case TYP.CITAC_MAX:
          {
            Zobrazit_Pole_CKonfigurace();
            ShowMeter((CITACDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.CITAC_KK_OR:
          {
            Zobrazit_Pole_CKKOR();
            ShowCorrectorCounter((CITACKORDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.CITAC_ROZDIL:
        case TYP.CITAC_S_LIMITEM:
          {
            Zobrazit_Pole_CKKOR();
            ShowDifferenceCounter((CITACROZDILDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.CITAC_TARIF:
        case TYP.MGW_CITAC_TARIF:
          {
            Zobrazit_Pole_CKKOR();
            Zobrazit_Pole_CTarif((CITACTARIFDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.BINARNI_VSTUP:
          {
            Zobrazit_Pole_IN();
            Zobrazit_Pole_BIN((BINARDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.ANALOGOVY_VSTUP:
          {
            Zobrazit_Pole_IN_AN();
            ShowAnalogData((ANALOGDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.IMPULSNI_VSTUP:
        case TYP.MGW_IMPVST:
          {
            Zobrazit_Pole_IN_IN();
            Zobrazit_Pole_BIN((BINARDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.IMPULSNI_VYSTUP:
          {
            Zobrazit_Pole_IN_VYS();
            ShowImpulseOutput((IMPVYSTUPDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.MGW_ANALOG_VST:
        case TYP.MGW_ANALOG_VYST:
          {
            Zobrazit_Pole_IN_AN_MGW();
            ShowAnalogData((ANALOGDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.QUICKBUTTONSETPOINT:
          {
            Zobrazit_Pole_QUICKBUTTONSETPOINT();
            ShowSetpoint((SETPOINTDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.CITAC_PRUTOK:
          {
            Zobrazit_Pole_CResetObnova();
            Zobrazit_Pole_CPrutok((CITACPREPDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.MGW_KOEFICIENT:
          {
            Zobrazit_Pole_C_MGW_KOEF();
            Zobrazit_Pole_KoefPrep((KOEFPREPDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.ROVNICE_MGW:
          {
            Zobrazit_Pole_ROVNICEMGW();
            ShowEquation((ROVNICEDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.AKUM_ZAMRZLY:
        case TYP.MGW_CITAC_KOMPENZOVANY_NAHR:
        case TYP.MGW_CITAC_KOMPENZOVANY_NAHR_OBJEM:
          {
            // The three 0/1 arguments differ by group: (1,1,0) here, (1,0,0) for both reader-load
            // types, (0,1,0) for calorific value and (1,1,1) for the energy types.
            Zobrazit_Pole_CKOMPENZACE(1, 1, 0);
            ShowCompressor((KOMPRESDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.AKUMULACE_NAHRIVANA:
          {
            Zobrazit_Pole_CKOMPENZACE(1, 0, 0);
            ShowReaderLoad((CITACNAHRDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.MGW_AKUMULACE_NAHRIVANA:
          {
            Zobrazit_Pole_CKOMPENZACE(1, 0, 0);
            ShowReaderConversionLoad((CITACPREPNAHRDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.MGW_AKUMULACE_VYHEVNOSTI:
          {
            Zobrazit_Pole_CKOMPENZACE(0, 1, 0);
            ShowCalorificValue((VYHREVNOSTDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.MGW_CITAC_ENERGIE:
        case TYP.MGW_CITAC_KOMPENZOVANY_ENER:
          {
            Zobrazit_Pole_CKOMPENZACE(1, 1, 1);
            ShowEnergy((ENERGIEDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.CITAC_KOREKCNI_KOEF_PRUTOK:
          {
            Zobrazit_Pole_CKOREKCNI();
            ShowFlowConversion((PRUTOKPREPDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.CITAC_KOREKCNI_KOEF:
          {
            Zobrazit_Pole_CKOREKCNI_CITAC();
            ShowFlow((PRUTOKDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.MGW_PRENASECI_KOREKCNI_KOEF:
          {
            Zobrazit_Pole_CKKOR();
            ShowFlowConversionCounter((PRUTOKPREPDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.OKNO_TARIF_NOVY:
        case TYP.VOLANIMAPA:
        case TYP.QUICKBUTTONMAPA:
        case TYP.SMSCTR_MAPA:
        case TYP.SMSTXT_MAPA:
        case TYP.MODBUSMAPA_E3:
          {
            // These six map types only reveal two panels here. EditMapItem below has a dialog for
            // each of the same six types.
            ValueWrapPanel.Visibility = Visibility.Visible;
            StackPanel697.Visibility = Visibility.Visible;
            break;
          }
        case TYP.SYNCHRONIZACE_CASU:
          {
            StackPanel660.Visibility = Visibility.Visible;
            ShowSynchronization((SYNCHRCASUDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.MODEM:
          {
            StackPanel543.Visibility = Visibility.Visible;
            Zobrazit_Pole_MODEM((MODEMDATA)DeviceTree.SelectedNode.Tag);
            // Modem status is refreshed after the modem fields are filled from the Tag.
            Obnovit_Stav_Modemu();
            break;
          }
        // This is an explicit empty case. These types show only what the reset and the inheritance
        // blocks produce.
        case TYP.DATALOGER:
        case TYP.KLAVESNICE:
        case TYP.MGW_JEDNOTKA:
        case TYP.MGW_3I70P:
          {
            break;
          }
        case TYP.OKNO_ROZLOZENI_FORMULARE:
          {
            Zobrazit_Pole_OKNOROZLOZENI();
            ShowWindowData((OKNODATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.DIAGNOSTIKA:
          {
            Zobrazit_Pole_DIAGNOSTIKA();
            ShowDiagnostics((DIAGNOSTIKADATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.FTP_KLIENT:
          {
            StackPanel636.Visibility = Visibility.Visible;
            ShowFtpClient((FTPKLIENTDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.SONDA:
        case TYP.SONDAODB:
        case TYP.CIDLO:
        case TYP.RIDIC:
          {
            Zobrazit_Pole_Cidlo();
            // ShowObject receives the Tag uncast, so this one call serves all four types.
            ShowObject(DeviceTree.SelectedNode.Tag);
            break;
          }
        case TYP.PLOMBOVATELNA_HWKRYTKA:
          {
            WrapPanel604.Visibility = Visibility.Visible;
            TextBlock605.Text = ItemStyles.GetHardwareSealText();
            break;
          }
        case TYP.PLOMBOVATELNY_ZAMEK:
          {
            WrapPanel604.Visibility = Visibility.Visible;
            TextBlock605.Text = ItemStyles.GetSoftwareSealText();
            break;
          }
        case TYP.KFAK194:
        case TYP.ME32p:
          {
            // Fields appear only when the owning tree structure has child nodes. The first child's
            // Tag supplies the analog data, while the node's own Tag, cast to TLAKELGASDATA,
            // supplies the serial number. With no children, this case shows nothing type-specific.
            Boolean jeTickaZarizeni = DeviceTree.SelectedNode.Tag.OwnerTreeNodeStructure.Nodes.Count != 0;
            if (jeTickaZarizeni)
            {
              Zobrazit_Pole_IN_TLAK();
              ShowAnalogData(((ANALOGDATA)DeviceTree.SelectedNode.Tag.OwnerTreeNodeStructure.Nodes[0].Tag));
              ImpulsePanel.Visibility = Visibility.Collapsed;
              TextBox365.Text = String.Format("{0}", ((TLAKELGASDATA)DeviceTree.SelectedNode.Tag).VyrobniCislo);
              ValueWrapPanel.Visibility = Visibility.Collapsed;
              StackPanel716.Visibility = Visibility.Collapsed;
              // This sets the header to the same text as at the top of the method.
              DetailsGroup.Header = DeviceTree.SelectedNode.Text;
            }
            break;
          }
        case TYP.PRISTROJ_MODBUS:
          {
            Zobrazit_Pole_PRISTROJMODBUS();
            ShowModbusDevice((PRISTROJMODBUSDATA)DeviceTree.SelectedNode.Tag);
            break;
          }
      }

      // Inheritance is tested by class name string through JeTridaZdedena, not by a C# type test.
      // Each of the four blocks below is independent, so more than one can apply to the same Tag.
      Boolean jeTridaZdedenaOBJEKTDATA = Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(DeviceTree.SelectedNode.Tag.GetType(), "OBJEKTDATA");
      if (jeTridaZdedenaOBJEKTDATA)
      {
        // True when the type's properties do not mark it as hardware. PLATINOVYTERMOMETR always
        // takes this branch, even if its properties say hardware.
        Boolean neniHardware = !Telves.Comms.Core.DataFabric.PARAM.DejVlastnostiTypu(DeviceTree.SelectedNode.Tag.Typ).HardwarePristroje
                               || DeviceTree.SelectedNode.Tag.Typ == TYP.PLATINOVYTERMOMETR;
        if (neniHardware)
        {
          StackPanel368.Visibility = Visibility.Visible;
          // Only bit 0 of AkcePriZmene drives the checkbox. For example, 5 (binary 101) checks it
          // and 4 (binary 100) unchecks it. The cast assumes such Tags derive from ZARIZENIDATA.
          bool plombovani = (((ZARIZENIDATA)DeviceTree.SelectedNode.Tag).AkcePriZmene & 1) == 1;
          if (plombovani)
          {
            CheckBox369.IsChecked = true;
          }
          else
          {
            CheckBox369.IsChecked = false;
          }
          if (DeviceTree.SelectedNode.Tag.Typ == TYP.PLATINOVYTERMOMETR)
          {
            // Looks for the first child that inherits VELICINADATA and whose Vstup is 7. The &&
            // short-circuits, so the cast runs only on children that pass the inheritance test. On
            // the first match it shows the temperature serial number read from the Tag as
            // HWMELCOR2DATA, then stops.
            for (int i = 0; i < DeviceTree.SelectedNode.Tag.OwnerTreeNodeStructure.Nodes.Count; i++)
            {
              Boolean dedici = Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(DeviceTree.SelectedNode.Nodes[i].Tag.GetType(), "VELICINADATA")
                               && ((VELICINADATA)(ANALOGDATA)DeviceTree.SelectedNode.Nodes[i].Tag).Vstup == 7;
              if (dedici)
              {
                StackPanel372.Visibility = Visibility.Visible;
                TextBlock373.Visibility = Visibility.Visible;
                Urceni_Hodnoty_DLE(TextBlock373,
                                   ItemStyles.SerialNumberLabel + " " + ItemStyles.TemperatureLabel,
                                   String.Format("{0}", ((HWMELCOR2DATA)DeviceTree.SelectedNode.Tag).VyrobniCisloTeploty),
                                   String.Empty,
                                   String.Empty);
                break;
              }
            }
          }
          // A TEPLOTA_4W node shows two serial numbers, one for PT1 and one for PT2, each on its
          // own text block.
          if (DeviceTree.SelectedNode.Tag.Typ == TYP.TEPLOTA_4W)
          {
            StackPanel372.Visibility = Visibility.Visible;
            TextBlock373.Visibility = Visibility.Visible;
            TextBlock374.Visibility = Visibility.Visible;
            Urceni_Hodnoty_DLE(TextBlock373,
                               ItemStyles.SerialNumberLabel + " " + ItemStyles.TemperatureLabel + " PT1",
                               String.Format("{0}", ((TEPLOTA_4WDATA)DeviceTree.SelectedNode.Tag).VyrobniCisloPT1),
                               String.Empty,
                               String.Empty);
            Urceni_Hodnoty_DLE(TextBlock374,
                               ItemStyles.SerialNumberLabel + " " + ItemStyles.TemperatureLabel + " PT2",
                               String.Format("{0}", ((TEPLOTA_4WDATA)DeviceTree.SelectedNode.Tag).VyrobniCisloPT2),
                               String.Empty,
                               String.Empty);
          }
        }
        // Every OBJEKTDATA Tag gets the value panel, a refresh of the value fields and then the
        // PT0 fields, in that order.
        ValueWrapPanel.Visibility = Visibility.Visible;
        Obnovit_Pole_Hodnot();
        Zobrazit_Pole_PT0((OBJEKTDATA)DeviceTree.SelectedNode.Tag);
      }
      Boolean jeTridaZdedenaODPOJITELNEPOLEDATA = Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(DeviceTree.SelectedNode.Tag.GetType(), "ODPOJITELNEPOLEDATA");
      if (jeTridaZdedenaODPOJITELNEPOLEDATA)
      {
        // The date and time refresh handler is invoked directly, with Button440 as sender and null
        // event args. The print-form preparation then uses SelectedTag rather than
        // DeviceTree.SelectedNode.Tag.
        Obnovit_Pole_Parametrizace_Datum_a_cas(Button440, null);
        StackPanel214.Visibility = Visibility.Collapsed;
        DetailPanel.Visibility = Visibility.Visible;
        Priprava_Form_Tisk(SelectedTag, null);
      }
      Boolean jeTridaZdedenaBINARDATA = Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(DeviceTree.SelectedNode.Tag.GetType(), "BINARDATA");
      if (jeTridaZdedenaBINARDATA)
      {
        // Reads the parent of the owning tree structure, so BINARDATA nodes need a parent there.
        // The info label and impulse panel are set only when the parent's Typ is neither
        // PLOMBOVATELNA_HWKRYTKA nor PLOMBOVATELNY_ZAMEK.
        Boolean nodParentNeniHw = DeviceTree.SelectedNode.Tag.OwnerTreeNodeStructure.Parent.Tag.Typ != TYP.PLOMBOVATELNA_HWKRYTKA
                                  &&
                                  DeviceTree.SelectedNode.Tag.OwnerTreeNodeStructure.Parent.Tag.Typ != TYP.PLOMBOVATELNY_ZAMEK;
        if (nodParentNeniHw)
        {
          // Within that branch, MGW_PRENASECI_KOREKCNI_KOEF and CITAC_KK_OR nodes are also
          // excluded from the label and panel.
          Boolean poleNeniKorekce = DeviceTree.SelectedNode.Tag.Typ != TYP.MGW_PRENASECI_KOREKCNI_KOEF
                                    && DeviceTree.SelectedNode.Tag.Typ != TYP.CITAC_KK_OR;
          if (poleNeniKorekce)
          {
            // The label joins Dej_Text_Plomby, the serial number of the parent's ZARIZENIDATA and
            // a fixed note on a second line.
            infoLabel.Content = Dej_Text_Plomby() + " " +
              Vypsat_Vyrobni_cislo((ZARIZENIDATA)(DeviceTree.SelectedNode.Tag.OwnerTreeNodeStructure.Parent.Tag)) +
              "\n(není možné měnit)";
            // The tooltip is set whether or not the window is read-only. Only the panel's
            // visibility depends on isReadOnly.
            ImpulsePanel.ToolTip = presenter.Form_Obnova_EventList(DejIDNOSTRojeToMe());
            Boolean jeTridaAktivni = !isReadOnly;
            if (jeTridaAktivni)
            {
              ImpulsePanel.Visibility = Visibility.Visible;
            }
          }
        }
        StackPanel229.Visibility = Visibility.Visible;
        // The cast assumes BINARDATA Tags also derive from VELICINADATA. MaxLength limits what the
        // user can type to five characters, but it does not shorten the value assigned here.
        TextBox231.Text = ((VELICINADATA)DeviceTree.SelectedNode.Tag).IDVDatabazi.ToString();
        TextBox231.MaxLength = 5;
      }
      Boolean jeTridaRZTI_Zdedena = Telves.Comms.Core.DataFabric.PARAM.JeTridaZdedena(DeviceTree.SelectedNode.Tag.GetType(), "RZTI_REKONFIGURACEDATA");
      if (jeTridaRZTI_Zdedena)
      {
        StackPanel226.Visibility = Visibility.Visible;
        // Cislo is used directly as the combo index, so a Cislo of 0 selects the first entry.
        AddressCombo.SelectedIndex = (int)((OBJEKTCISLODATA)DeviceTree.SelectedNode.Tag).Cislo;
        StackPanel234.Visibility = Visibility.Visible;
        // Fills the address box with the Tag's full variable mark in ZNACKA_A_NAZEV mode, resolved
        // against its owning tree structure.
        AddressBox.Text = Telves.Comms.Core.DataFabric.PARAM.DejCelouZnackuPromennych(DeviceTree.SelectedNode.Tag,
                                                                                   MODDEJCELOUZNACKUPROMENNYCH.ZNACKA_A_NAZEV,
                                                                                   DeviceTree.SelectedNode.Tag.OwnerTreeNodeStructure,
                                                                                   false);
      }
      // EditedObject is assigned only after all panels are filled. The parameter grid is refreshed
      // last.
      EditedObject = DeviceTree.SelectedNode.Tag;
      Aktualizace_Grid_Parametrizace();
    }

    /// <summary>
    /// mapChanged is cleared first, so after the call it reflects only this call's dialog. Each
    /// dialog gets the presenter and a ref to the local variable nad, not to param_node. If a
    /// dialog constructor assigned a new object through that ref, only nad would change.
    /// </summary>
    internal void EditMapItem(OBJEKTDATA param_node)
    {
      mapChanged = false;
      switch (param_node.Typ)
      {
        case TYP.MODBUSMAPA_E3:
          {
            MODBUSMAPA_E3DATA nad = (MODBUSMAPA_E3DATA)param_node;
            ModbusMapDialog form = new ModbusMapDialog(presenter, ref nad);
            Boolean? dialogResult = form.ShowDialog();
            // GetValueOrDefault(false) == true counts both false and null (closed without a
            // result) as no change.
            Boolean editace_modbus_mapy = dialogResult.GetValueOrDefault(false) == true;
            if (editace_modbus_mapy)
            {
              mapChanged = true;
            }
            // The D toggle is unchecked after the Modbus dialog closes, whatever the dialog
            // returned.
            ExtraToggleD.IsChecked = false;
            break;
          }

        case TYP.SMSCTR_MAPA:
          {
            SMSCTRMAPADATA nad = (SMSCTRMAPADATA)param_node;
            SmsControlMapDialog form = new SmsControlMapDialog(presenter, ref nad);
            Boolean? dialogResult = form.ShowDialog();
            Boolean editace_smsctr_mapy = dialogResult.GetValueOrDefault(false) == true;
            if (editace_smsctr_mapy)
            {
              mapChanged = true;
            }
            break;
          }

        case TYP.SMSTXT_MAPA:
          {
            SMSTXTMAPADATA nad = (SMSTXTMAPADATA)param_node;
            SmsTextMapDialog form = new SmsTextMapDialog(presenter, ref nad);
            Boolean? dialogResult = form.ShowDialog();
            Boolean editace_smstxt_mapy = dialogResult.GetValueOrDefault(false) == true;
            if (editace_smstxt_mapy)
            {
              mapChanged = true;
            }
            break;
          }
        case TYP.QUICKBUTTONMAPA:
          {
            QUICKBUTTONMAPADATA nad = (QUICKBUTTONMAPADATA)param_node;
            QuickButtonMapDialog form = new QuickButtonMapDialog(presenter, ref nad);
            Boolean? dialogResult = form.ShowDialog();
            Boolean editace_QB_mapy = dialogResult.GetValueOrDefault(false) == true;
            if (editace_QB_mapy)
            {
              mapChanged = true;
            }
            // The C toggle is unchecked after the quick-button dialog closes, whatever the dialog
            // returned.
            ExtraToggleC.IsChecked = false;
            break;
          }
        case TYP.VOLANIMAPA:
          {
            VOLANIMAPADATA nad = (VOLANIMAPADATA)param_node;
            CallMapDialog form = new CallMapDialog(presenter, ref nad);
            Boolean? dialogResult = form.ShowDialog();
            Boolean editace_volani_mapy = dialogResult.GetValueOrDefault(false) == true;
            if (editace_volani_mapy)
            {
              mapChanged = true;
            }
            break;
          }
        case TYP.OKNO_ROZLOZENI_FORMULARE:
          {
            OKNODATA nad = (OKNODATA)param_node;
            WindowDataDialog form = new WindowDataDialog(presenter, ref nad);
            Boolean? dialogResult = form.ShowDialog();
            Boolean editace_okna = dialogResult.GetValueOrDefault(false) == true;
            if (editace_okna)
            {
              mapChanged = true;
            }
            break;
          }
        case TYP.OKNO_TARIF_NOVY:
          {
            OKNOTARIFNOVYDATA nad = (OKNOTARIFNOVYDATA)param_node;
            TariffWindowDialog form = new TariffWindowDialog(presenter, ref nad);
            Boolean? dialogResult = form.ShowDialog();
            Boolean editace_tarifu = dialogResult.GetValueOrDefault(false) == true;
            if (editace_tarifu)
            {
              mapChanged = true;
            }
            break;
          }
        // These two types show a no-data message and open no dialog. Any Typ without a case does
        // nothing, and mapChanged stays false.
        case TYP.DATALOGER:
        case TYP.PRISTROJ_MODBUS:
          {
            presenter.Zobrazit_Zpravu(ItemStyles.GetNoDataMessage());
            break;
          }

      }

      // The message appears only when a dialog returned true. mapChanged keeps its value after the
      // method returns.
      Boolean edit = mapChanged;
      if (edit)
      {
        presenter.Zobrazit_Zpravu(ItemStyles.MapChangedText + " " + ItemStyles.GetWriteHint() + ".");
      }

    }
  }
}
