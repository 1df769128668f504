/*
 * Shows a help window whose left side is a tree of topics and whose right side shows the text,
 * optional image and title of the chosen topic. The constructor picks a starting topic from the
 * main window's current LinkState, expands the whole tree and fills the content panel. After that,
 * each change of selection in the tree stores the new item in selectedItem and fills the panel
 * again. The field selectedItem is the only state shared between the constructor, the selection
 * handler and UpdateAllInfo.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Resources
{
	public sealed partial class HelpWindow : Window
	{
		#region General

		/// <summary>
		/// Owner window supplying the link state, the shared window setup and the image loader used
		/// for topic pictures.
		/// </summary>
		private MainWindow mainWindow;
		/// <summary>
		/// Topic whose content is on screen; UpdateAllInfo compares it by reference against the
		/// named tree items, and a null value makes it fall back to TopicItem04.
		/// </summary>
		private TreeViewItem selectedItem;

		public HelpWindow(MainWindow k)
		{
			// Must run first, because it creates the named TopicItem fields that the switch below
			// assigns to selectedItem.
			InitializeComponent();

			mainWindow = k;

			mainWindow.ConfigureWindow(this);

			// Maps the connection state to the matching help topic, so the window opens on help
			// for the current step; for example Cabling selects TopicItem09, whose text is
			// LocalizedText23 followed by LocalizedText24 plus an image. Nothing and any unlisted
			// state both open TopicItem04.
			switch (mainWindow.LinkState)
			{
				case ConfigTables.ConnectionState.Nothing:
					selectedItem = TopicItem04;
					break;
				case ConfigTables.ConnectionState.Cabling:
					selectedItem = TopicItem09;
					break;
				case ConfigTables.ConnectionState.ConnectLckAdapter:
					selectedItem = TopicItem16;
					break;
				case ConfigTables.ConnectionState.UseUsb:
					selectedItem = TopicItem07;
					break;
				case ConfigTables.ConnectionState.ChangeAndUpdateNC:
					selectedItem = TopicItem23;
					break;
				case ConfigTables.ConnectionState.InnerPowerSupply:
					selectedItem = TopicItem12;
					break;
				case ConfigTables.ConnectionState.AssemlyPrinter:
					selectedItem = TopicItem13;
					break;
				case ConfigTables.ConnectionState.ConnectLanSite:
					selectedItem = TopicItem25;
					break;
				case ConfigTables.ConnectionState.AgreeAndSync:
					selectedItem = TopicItem26;
					break;
				case ConfigTables.ConnectionState.UpdateAllFailed:
					selectedItem = TopicItem29;
					break;
				case ConfigTables.ConnectionState.StartSwitchService:
					selectedItem = TopicItem31;
					break;
				case ConfigTables.ConnectionState.SwitchServiceFailed:
					selectedItem = TopicItem32;
					break;
				case ConfigTables.ConnectionState.SwitchServiceOk:
					selectedItem = TopicItem33;
					break;
				case ConfigTables.ConnectionState.UpdateAllNcOk:
					selectedItem = TopicItem28;
					break;
				case ConfigTables.ConnectionState.TendToSoftwareUpdate:
					selectedItem = TopicItem17;
					break;
				case ConfigTables.ConnectionState.LoginSystem:
					selectedItem = TopicItem18;
					break;
				case ConfigTables.ConnectionState.ShowSN:
					selectedItem = TopicItem19;
					break;
				case ConfigTables.ConnectionState.InputSN:
					selectedItem = TopicItem20;
					break;
				case ConfigTables.ConnectionState.BackToShip:
					selectedItem = TopicItem21;
					break;
				case ConfigTables.ConnectionState.SetResultProduct:
					selectedItem = TopicItem22;
					break;
				default:
					selectedItem = TopicItem04;
					break;
			}
			// Requires the tree's first item to be a TreeViewItem; the cast throws otherwise, and
			// an empty tree throws on the index.
			ExpandAll((TreeViewItem)TopicTree.Items[0]);
			UpdateAllInfo();
		}

		/// <summary>
		/// Expands the given node and then each descendant depth first; OfType skips children that
		/// are not TreeViewItems, so plain content in Items is left alone.
		/// </summary>
		private void ExpandAll(TreeViewItem TI_Node)
		{
			TI_Node.IsExpanded = true;
			foreach (TreeViewItem item in TI_Node.Items.OfType<TreeViewItem>())
			{
				ExpandAll(item);
			}
		}

		/// <summary>
		/// Clears the title, text and image first, so a topic that sets only text shows no picture
		/// left over from the previous topic. The checks below are separate ifs rather than an else
		/// chain, but since selectedItem is a single item at most one of them matches. An item that
		/// matches none of them leaves text and image empty while its header is still shown as the
		/// title.
		/// </summary>
		void UpdateAllInfo()
		{
			_ID_CABLE.Content = string.Empty;
			BodyText.Text = string.Empty;
			TopicImage.Source = null;

			if (null != selectedItem)
			{
				#region Start

				if (selectedItem == TopicItem04)
				{
					BodyText.Text = Strings.LocalizedText32();
				}

				#endregion

				#region AppliedDesign

				if (selectedItem == TopicItem05)
				{
					BodyText.Text = Strings.LocalizedText54();
					TopicImage.Source = mainWindow.LoadImage(ResourceLookup.jl(1752823348));
				}

				#endregion

				#region UseTwoScan

				if (selectedItem == TopicItem06)
				{
					// Joins two localized strings with the same lookup value between them; the
					// topics for TopicItem07 and TopicItem25 use that same lookup value in the
					// same way.
					BodyText.Text = Strings.LocalizedText60() + ResourceLookup.jl(1752817651) + Strings.LocalizedText61();
				}

				#endregion

				#region UseUsb

				if (selectedItem == TopicItem07)
				{
					BodyText.Text = Strings.LocalizedText62() + ResourceLookup.jl(1752817651) + Strings.LocalizedText63();
					TopicImage.Source = mainWindow.LoadImage(ResourceLookup.jl(1752823516));
				}

				#endregion

				#region UseLan

				if (selectedItem == TopicItem08)
				{
					BodyText.Text = Strings.LocalizedText22();
					TopicImage.Source = mainWindow.LoadImage(ResourceLookup.jl(1752823525));
				}

				#endregion

				#region Cabling

				if (selectedItem == TopicItem09)
				{
					// Body text is built from two localized strings joined with no separator, so
					// any spacing must come from the strings themselves.
					BodyText.Text = Strings.LocalizedText23() + Strings.LocalizedText24();
					TopicImage.Source = mainWindow.LoadImage(ResourceLookup.jl(1752823437));
				}

				#endregion

				#region UseSite

				if (selectedItem == TopicItem15)
				{
					BodyText.Text = Strings.LocalizedText25();
				}

				#endregion

				#region ConnectLckAdapter

				if (selectedItem == TopicItem16)
				{
					BodyText.Text = Strings.LocalizedText26() + Strings.LocalizedText27();
				}

				#endregion

				#region TendToSoftwareUpdate

				if (selectedItem == TopicItem17)
				{
					BodyText.Text = Strings.LocalizedText28();
					TopicImage.Source = mainWindow.LoadImage(ResourceLookup.jl(1752823447));
				}

				#endregion

				#region LoginSystem

				if (selectedItem == TopicItem18)
				{
					BodyText.Text = Strings.LocalizedText29();
					TopicImage.Source = mainWindow.LoadImage(ResourceLookup.jl(1752823481));
				}

				#endregion

				#region ShowSN

				if (selectedItem == TopicItem19)
				{
					BodyText.Text = Strings.LocalizedText30();
				}

				#endregion

				#region InputSN

				if (selectedItem == TopicItem20)
				{
					BodyText.Text = Strings.LocalizedText31();
					TopicImage.Source = mainWindow.LoadImage(ResourceLookup.jl(1752823647));
				}

				#endregion

				#region BackToShip

				if (selectedItem == TopicItem21)
				{
					BodyText.Text = Strings.LocalizedText33();
					TopicImage.Source = mainWindow.LoadImage(ResourceLookup.jl(1752823655));
				}

				#endregion

				#region SetResultProduct

				if (selectedItem == TopicItem22)
				{
					BodyText.Text = Strings.LocalizedText34();
					TopicImage.Source = mainWindow.LoadImage(ResourceLookup.jl(1752823559));
				}

				#endregion

				#region ChangeAndUpdateNC

				if (selectedItem == TopicItem23)
				{
					BodyText.Text = Strings.LocalizedText35();
					TopicImage.Source = mainWindow.LoadImage(ResourceLookup.jl(1752823594));
				}

				#endregion

				#region MoveSuide

				if (selectedItem == TopicItem11)
				{
					BodyText.Text = Strings.LocalizedText36();
				}

				#endregion

				#region InnerPowerSupply

				if (selectedItem == TopicItem12)
				{
					BodyText.Text = Strings.LocalizedText37();
					TopicImage.Source = mainWindow.LoadImage(ResourceLookup.jl(1752823756));
				}

				#endregion

				#region AssemlyPrinter

				if (selectedItem == TopicItem13)
				{
					BodyText.Text = Strings.LocalizedText38();
					TopicImage.Source = mainWindow.LoadImage(ResourceLookup.jl(1752823763));
				}

				#endregion

				#region Nothing

				if (selectedItem == TopicItem14)
				{
					BodyText.Text = Strings.LocalizedText39();
				}

				#endregion

				// Unlike the other topics this check has no region around it, but it behaves the
				// same way: TopicItem24 gets text only.
				if (selectedItem == TopicItem24)
				{
					BodyText.Text = Strings.LocalizedText40();
				}

				#region ConnectLanSite

				if (selectedItem == TopicItem25)
				{
					BodyText.Text = Strings.LocalizedText41() + ResourceLookup.jl(1752817651) + Strings.LocalizedText42();
					TopicImage.Source = mainWindow.LoadImage(ResourceLookup.jl(1752823799));
				}

				#endregion

				#region AgreeAndSync

				if (selectedItem == TopicItem26)
				{
					BodyText.Text = Strings.LocalizedText44();
				}

				#endregion

				#region ConnectServerFailed

				if (selectedItem == TopicItem27)
				{
					BodyText.Text = Strings.LocalizedText45();
				}

				#endregion

				#region UpdateAllNcOk

				if (selectedItem == TopicItem28)
				{
					BodyText.Text = Strings.LocalizedText46();
					TopicImage.Source = mainWindow.LoadImage(ResourceLookup.jl(1752823705));
				}

				#endregion

				#region UpdateAllFailed

				if (selectedItem == TopicItem29)
				{
					BodyText.Text = Strings.LocalizedText47();
				}

				#endregion

				#region UpdateGzUnit

				if (selectedItem == TopicItem30)
				{
					BodyText.Text = Strings.LocalizedText48();
				}

				#endregion

				#region StartSwitchService

				if (selectedItem == TopicItem31)
				{
					BodyText.Text = Strings.LocalizedText49();
					TopicImage.Source = mainWindow.LoadImage(ResourceLookup.jl(1752823714));
				}

				#endregion

				#region SwitchServiceFailed

				if (selectedItem == TopicItem32)
				{
					BodyText.Text = Strings.LocalizedText50();
				}

				#endregion

				#region SwitchServiceOk

				if (selectedItem == TopicItem33)
				{
					BodyText.Text = Strings.LocalizedText51();
				}

				#endregion

				#region BackToPriceProduct

				if (selectedItem == TopicItem34)
				{
					BodyText.Text = Strings.LocalizedText52();
				}

				#endregion

				#region BackToCpuInfo

				if (selectedItem == TopicItem35)
				{
					BodyText.Text = Strings.LocalizedText55();
				}

				#endregion

				#region BackToNull

				if (selectedItem == TopicItem36)
				{
					BodyText.Text = Strings.LocalizedText57();
					TopicImage.Source = mainWindow.LoadImage(ResourceLookup.jl(1752821830));
				}

				#endregion

				#region BackToFinish

				if (selectedItem == TopicItem37)
				{
					BodyText.Text = Strings.LocalizedText58();
					TopicImage.Source = mainWindow.LoadImage(ResourceLookup.jl(1752821860));
				}

				#endregion

				#region BackToStart

				if (selectedItem == TopicItem38)
				{
					BodyText.Text = Strings.LocalizedText59();
					TopicImage.Source = mainWindow.LoadImage(ResourceLookup.jl(1752821770));
				}

				#endregion

				// Runs after the topic checks, so the title always follows the selected item, even
				// one that has no content of its own.
				_ID_CABLE.Content = selectedItem.Header;
				// Moves keyboard focus to the shown entry, so the topic picked in the constructor
				// is also the current one in the tree.
				selectedItem.Focus();
			}
			else
			{
				// Falls back to the start topic and calls the method again; the recursion goes
				// only one level deep as long as TopicItem04 is not null.
				selectedItem = TopicItem04;
				UpdateAllInfo();
			}
		}
		#endregion

		#region CommandHandler

		public void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
		{

		}

		/// <summary>
		/// Closes the window when the bound command runs; nothing is returned to the main window.
		/// </summary>
		void CommandBinding_Executed1(object sender, ExecutedRoutedEventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Takes the tree's current selection, which can be null, and redraws the panel; a null
		/// selection is turned into the start topic by UpdateAllInfo. The cast assumes every
		/// selectable entry is a TreeViewItem.
		/// </summary>
		void _TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			selectedItem = (TreeViewItem)TopicTree.SelectedItem;
			UpdateAllInfo();
		}

		#endregion
	}
}
