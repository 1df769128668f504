/*
 * Fills report dialogs with quantity and unit listings from the parameter tree, shows or hides the
 * Wiegand, encoder and filter panels for the selected counter, and lets factory-key holders copy,
 * store, paste or reset tree nodes with middle-click gestures. The list methods read ParamTree,
 * append text to the four ReportWindow columns and then show the report modally. The mouse handler
 * uses host.selectedObject as a shared holding slot: Ctrl+middle stores a node there and
 * Alt+middle pastes it, so a store must come before a paste. Paste and reset both finish by
 * calling OnModeChanged to refresh the view.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;
using Pic = CommonCore.Properties.Resources;
using static AHoHASP.HASP;
using System.Windows.Media.Animation;
using Telves.Comms.Core;
using static Telves.Comms.Core.Enums;
using static Telves.Comms.Core.DataFabric.PARAM;
using Telves.Comms.Core.DataFabric;

namespace App{/// <summary>
/// Interaction logic for ParameterWindow.xaml
/// </summary>
public sealed partial class ParameterWindow:Window{

	
internal void ShowValueList(){ReportWindow report=new ReportWindow(host);

List<VELICINADATA> vellist=new List<VELICINADATA>();
// Only records accepted by IsQuantityRecord are collected; the delegate is created once, cached in
// PredicateCache and reused on later calls.
foreach(VELICINADATA vel in ParamTree.ListOfVeliciny(PredicateCache.NumberFilter27??
      (PredicateCache.NumberFilter27=PredicateCache.Shared.IsQuantityRecord))){vellist.Add(vel);}
// Sorting by database id means ids 7, 2, 5 print as 2, 5, 7; the comparer is cached in the same
// way as the filter.
vellist.Sort(
     PredicateCache.VelicinaComparer2??
     (PredicateCache.VelicinaComparer2=PredicateCache.Shared.CompareByDatabaseId)
     );

  // Each quantity adds exactly one line to every column, which keeps the four TextBlocks aligned
  // row by row; the first column only gets a blank line.
  foreach(VELICINADATA v in vellist){
       report.firstLineText.Text+="\n";
      report.secondLineText.Text+=v.IDVDatabazi.ToString()+"\n";
      report.thirdLineText.Text+=v.Nazev+"\n";
       report.fourthLineText.Text+=v.Oznaceni+"\n";
}
report.ShowDialog();}




internal void ShowObjectList(){
List<string> lukon;
 ReportWindow pok=new ReportWindow(host);
  // Only numbered objects are listed; any other object is skipped before a label is built for it.
  foreach (OBJEKTDATA ob in ParamTree.ListOfAll()){
    if (!(ob is OBJEKTCISLODATA)){
        continue;
    }
    // lukon is reset to an empty list for each object, so a numbered object that matches none of
    // the unit-bearing types below produces no row.
    lukon=new List<string>();
    string oz=CommonCore.CommonParam.dejNazevOznaceni((OBJEKTCISLODATA)ob);
    // Each matching type replaces lukon with three labels built from its own unit enum; if an
    // object passed several of these checks, the last one wins.
    if (ob is ANALOGDATA){ //funkce pro zjištení informace o jednotkách z enumu typ jednotky
       lukon=BuildUnitLabels(((ANALOGDATA)ob).TypJednotky);
    }
    if (ob is CITACDATA){
       lukon=BuildUnitLabels(((CITACDATA)ob).TypJednotky);
    }
    if (ob is CITACPREPDATA){
       lukon=BuildUnitLabels(((CITACPREPDATA)ob).TypJednotky);
    }
    if (ob is PRUTOKDATA){
       lukon=BuildUnitLabels(((PRUTOKDATA)ob).TypJednotky);
    }
    if (ob is PRUTOKPREPDATA){
       lukon=BuildUnitLabels(((PRUTOKPREPDATA)ob).TypJednotky);
    }
    if (ob is ENERGIEDATA){
       lukon=BuildUnitLabels(((ENERGIEDATA)ob).TypJednotky);
    }
    
     // Any non-empty list from BuildUnitLabels holds exactly three entries, so indexes 0 to 2 are
     // always in range.
     bool prazdny=lukon.Count>0;
          if ( prazdny){
               // The columns receive, in order, the object's name-and-mark label, the unit text,
               // the hex id and the enum name.
               pok.firstLineText.Text+=oz+"\n";
                pok.secondLineText.Text+=lukon[0]+"\n";//pro nazev
                pok.thirdLineText.Text+=lukon[1]+"\n";//pro ID
                pok.fourthLineText.Text+=lukon[2]+"\n";
         }
           }
      pok.ShowDialog();

 }



/// <summary>
/// Returns three strings: the resource unit text (or an empty string for 0 and 255), then the hex
/// id, then the enum name. For example, an enum value of 10 gives "Id = 0A" as the second entry.
/// </summary>
internal List<string> BuildUnitLabels(UNIT unit){List<string> retezec=new  List<string>();
    if(unit!=0 && (int)unit!=255){retezec.Add(Telves.Comms.Core.ResourceString.GetJednotky(unit));}
          else{retezec.Add("");}
    // gg and zdz refer to the same list instance as retezec, so all three Add calls append to one
    // list.
    List<string> gg=retezec;

    // Convert.ToByte throws OverflowException if the enum's value lies outside 0 to 255.
    byte furt=Convert.ToByte(unit);
    gg.Add("Id = "+furt.ToString("X2")); //prevod na hex
    retezec.Add("Enum=" + unit.ToString("G"));
    List<string> zdz = retezec;

return zdz;
    }


	
/// <summary>
/// The Wiegand panel is hidden first and shown again only when the OEM check passes, the quantity
/// is on input 0, it is a Wiegand counter, and its Wiegand direction bit is clear.
/// </summary>
internal void UpdateFieldVisibility(VELICINADATA velicina){WiegandPanel.Visibility=Visibility.Collapsed;
WiegandPanel.IsEnabled=true;
if(Telves.Comms.Core.DataFabric.PARAM.Je_OEM_Pakistan(ParamTree.ConstParam.oem)){
      if(velicina.Vstup==0){
            if(velicina.Typ==TYP.CitacWiegand){
                  if(velicina.Bit_SmerWiegand){
                        WiegandPanel.Visibility=Visibility.Collapsed;}else{
                  WiegandPanel.Visibility=Visibility.Visible;
                  // The cast throws InvalidCastException if the quantity is not a CITACDATA.
                  // Quadrature 2x checks the direction box and hides the encoder panel; any other
                  // encoder type unchecks the box and shows the panel.
                  if(((CITACDATA)velicina).TypEncoderu==TYPENKODERU.Quadrature2x){
                  DirectionCheckBox.IsChecked=true;
                    WiegandPanel.Visibility=Visibility.Visible;
                        EncoderPanel.Visibility=Visibility.Collapsed;
                  }else{
                   DirectionCheckBox.IsChecked=false;
                    WiegandPanel.Visibility=Visibility.Visible;
                 EncoderPanel.Visibility=Visibility.Visible;
                  }
        }
    }
}
}
}


/// <summary>
/// Enables or disables the scroller and sets the placeholder label's visibility and text in a
/// single call.
/// </summary>
public void SetStatus(bool enabled,Visibility placeholderVisibility,string placeholderText){ContentScroller.IsEnabled=enabled;
PlaceholderLabel.Visibility=placeholderVisibility;
PlaceholderLabel.Content=placeholderText;}




	
/// <summary>
/// Every gesture needs the factory-key flag and the middle button, and the modifier chooses the
/// action. Because the checks are separate ifs, holding several modifier keys can run more than one
/// branch.
/// </summary>
void OnTreeMouseButtonDown(object sender,MouseButtonEventArgs e)
        {if (AHoHASP.HASP.HaspInfo.jeTovarniKlic){
                if (e.ChangedButton == MouseButton.Middle && Keyboard.Modifiers == ModifierKeys.None) //middle
                {if (ParamTree.SelectedNode != null) //middle - kopírovat
                    {   string kop=String.Empty;
                    // For a system node the constant parameters are exported first. That text is
                    // then replaced on the clipboard by the node's own export below, although both
                    // appear in messages.
                    if (ParamTree.SelectedNode.Tag is SYSTEMDATA )
                        {  kop=((EntityFabric)ParamTree.ConstParam).XMLExport();
                                    host.CopyToClipboard(kop);
                         host.ShowMessage("kopie Vkladano do IP(1):" + kop);
                            }
                    kop=((EntityFabric)ParamTree.SelectedNode.Tag).XMLExport();
                    host.CopyToClipboard(kop);
                     host.ShowMessage("kopie Vkladano do IP(2):" + ((EntityFabric)ParamTree.SelectedNode.Tag).XMLExport());
                }}
                if (e.ChangedButton==MouseButton.Middle && Keyboard.IsKeyDown(Key.LeftCtrl) && ParamTree.SelectedNode != null) //ctrl+middle
                {if (ParamTree.SelectedNode.Tag.OwnerTreeNodeStructure.Level == 2)
                    {
                        if (host.AskUser("Vkladat z propojenézařízení?  \r\nProjekt aktuálně " + FormatNodeName(ParamTree.SelectedNode.Tag) + "\r\nZměny propíším do projektu") ==
                            EventReturn.Yes)
                            {
                            // VazbyNejsouAdresy is set to true only while host.selectedObject is
                            // assigned, then restored to its earlier value. Only level-2 nodes can
                            // be stored this way.
                            bool linksNotAddresses = ParamTree.StrktParametru.Hlavicka.VazbyNejsouAdresy;
                            ParamTree.StrktParametru.Hlavicka.VazbyNejsouAdresy = true;//vazby na objekty
                            host.selectedObject = ParamTree.SelectedNode.Tag;
                            ParamTree.StrktParametru.Hlavicka.VazbyNejsouAdresy = linksNotAddresses;
                        }
                    }
                    else {
                        host.ShowMessage("Kopiruj nejdříve z propojeného zařízeniosaný objekt do projektu,vkládaní zmeny provedu dotazem");
                    } 
                }
                if (e.ChangedButton == MouseButton.Middle && Keyboard.IsKeyDown( Key.LeftAlt) && ParamTree.SelectedNode != null) //alt+middle
                {if (host.selectedObject != null) //middle - kopírovat
                    {if (host.AskUser("próměnnou z jiného zařízení " + FormatNodeName(host.selectedObject) + " vložit do projektu " +  FormatNodeName(ParamTree.SelectedNode.Tag) + "\r\nZměny propíším do projektu") ==
                            EventReturn.Yes)
                        {
                            // A paste needs the stored and target nodes to share both their type
                            // and their parent's type; otherwise a message names the mismatching
                            // types and nothing is copied.
                            if (host.selectedObject.Typ == ParamTree.SelectedNode.Tag.Typ) //stejné typy nad sebou
                            {if (host.selectedObject.Parent.Typ == ParamTree.SelectedNode.Tag.Parent.Typ)
                                {
                                    // A quantity target's input and number are saved before the
                                    // copy and written back afterwards, so the target keeps its
                                    // own slot; for example, input 2 and number 5 stay 2 and 5
                                    // whatever the source had.
                                    byte savedInput = 0;
                                    byte savedNumber = 0;
                                    if (ParamTree.SelectedNode.Tag is VELICINADATA )
                                    {savedInput = ((VELICINADATA)ParamTree.SelectedNode.Tag).Vstup;
                                      savedNumber =((OBJEKTCISLODATA)((VELICINADATA)ParamTree.SelectedNode.Tag)).Cislo;
                                    }
                                    ((EntityFabric)ParamTree.SelectedNode.Tag).Deserialize(((EntityFabric)host.selectedObject).Serialize());
                                    ParamTree.SelectedNode.Tag.TypCisloDoOBJEKTDATA();
                                    if (ParamTree.SelectedNode.Tag is VELICINADATA )
                                    {((VELICINADATA)ParamTree.SelectedNode.Tag).Vstup = savedInput;
                                      ((OBJEKTCISLODATA)((VELICINADATA)ParamTree.SelectedNode.Tag)).Cislo = savedNumber;
                                    }
                                } else { host.ShowMessage("Nelze kopírovat, nemají stejného rodiče "+ host.selectedObject.Parent.Typ.ToString() + "<>" + ParamTree.SelectedNode.Tag.Parent.Typ.ToString() + " Problém s vkládáním velčiny. Vyřeše nahrání blokpostupu z jednotky" ); }
                            }else { host.ShowMessage("nelze kopírovat, nemají stejný typ "+ host.selectedObject.Typ.ToString() + "<>" + ParamTree.SelectedNode.Tag.Typ.ToString() + " Problém s vkládáním velčiny. Vyřeše nahrání blokpostupu z jednotky"); }
                            // This runs after a successful paste and after a mismatch message
                            // alike, so the view is refreshed in both cases.
                            OnModeChanged(currentObject);//echo
                        }
                }}
                 if (e.ChangedButton == MouseButton.Middle  && Keyboard.IsKeyDown(Key.LeftShift) && ParamTree.SelectedNode != null) //shift+middle
                {if (host.AskUser("Pro vybranou kategorii nastavit přednastavené parametry " ) == EventReturn.Yes)// reset
                    {ParamTree.SelectedNode.Tag.ToDefault(255); OnModeChanged(currentObject);}
                } 
                  }}

      
 /// <summary>
 /// Builds the "Name - Mark" label used in the confirmation prompts.
 /// </summary>
 internal string FormatNodeName(OBJEKTDATA objekt){
      return objekt.OwnerTreeNodeStructure.Name + " - " + objekt.OwnerTreeNodeStructure.Mark;}


 /// <summary>
 /// The filter panel appears only for a counter whose parent is CitacNabehVysUdal1 on the
 /// oem_new_Bc variant. The combo index is Filtr minus one, so filter 1 selects the first item, and
 /// Filtr 0 gives -1, which leaves nothing selected.
 /// </summary>
 internal void UpdateFilterSelection(CITACDATA citac){FilterPanel.Visibility=Visibility.Collapsed; 
            if (ParamTree.ConstParam.oem == OEM_Version.oem_new_Bc && citac.Parent.Typ==TYP.CitacNabehVysUdal1) {FilterPanel.Visibility=Visibility.Visible;
                FilterComboBox.SelectedIndex=citac.Filtr-1;
            
            }



            }


/// <summary>
/// Replaces the combo's items with one ComboBoxItem per value, showing the number as content and
/// storing its array index in Tag, so item 0 holds values[0] with Tag 0.
/// </summary>
internal void FillComboBox(System.Windows.Controls.ComboBox comboBox,double[] values){
                            comboBox.Items.Clear();
                            for (int o=0;o<values.Length;o++ ) 
                            {System.Windows.Controls.ComboBoxItem cbi = new System.Windows.Controls.ComboBoxItem();
                                cbi.Content = values[o];
                                cbi.Tag = o;
                                comboBox.Items.Add(cbi);}}
}}
