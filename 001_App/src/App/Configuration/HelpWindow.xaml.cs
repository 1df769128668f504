/*
 * Shows a help window with a tree of topics on the left and, on the right, the chosen topic's
 * title, text and optional picture. The constructor picks a starting topic from the owner's
 * DisplayModeSetting, expands the whole first branch of the tree and calls ShowTopic. After that,
 * each change of tree selection stores the selected item in currentTopic and calls ShowTopic
 * again. currentTopic is therefore the one piece of state that links the tree to what is
 * displayed. Texts come from the shared resource strings, and pictures are loaded through the
 * owner window.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Configuration
{
    public sealed partial class HelpWindow : Window
    {
        public HelpWindow(MainWindow owner)
        {
            // InitializeComponent must run first, because the TopicItem fields and the other named
            // controls used below are only assigned by it.
            InitializeComponent();
            mainWindow = owner;
            mainWindow.ConfigureDialogWindow(this);
            // Maps each display mode value to the topic that describes it, so help opens on the
            // page matching the owner's current mode. Modes -1, 13, 18, 20 and 22, and any value
            // not listed, fall back to TopicItem04, which is also the topic ShowTopic uses when
            // none is set. Listing 7 before 6 has no effect, since switch cases are matched by
            // value.
            switch (mainWindow.DisplayModeSetting)
            {
                default:
                    currentTopic = TopicItem04;
                    break;
                case (ViewModes.DisplayMode)(-1):
                    currentTopic = TopicItem04;
                    break;
                case (ViewModes.DisplayMode)0:
                    currentTopic = TopicItem09;
                    break;
                case (ViewModes.DisplayMode)1:
                    currentTopic = TopicItem16;
                    break;
                case (ViewModes.DisplayMode)2:
                    currentTopic = TopicItem07;
                    break;
                case (ViewModes.DisplayMode)3:
                    currentTopic = TopicItem23;
                    break;
                case (ViewModes.DisplayMode)4:
                    currentTopic = TopicItem12;
                    break;
                case (ViewModes.DisplayMode)5:
                    currentTopic = TopicItem13;
                    break;
                case (ViewModes.DisplayMode)7:
                    currentTopic = TopicItem26;
                    break;
                case (ViewModes.DisplayMode)6:
                    currentTopic = TopicItem25;
                    break;
                case (ViewModes.DisplayMode)8:
                    currentTopic = TopicItem29;
                    break;
                case (ViewModes.DisplayMode)9:
                    currentTopic = TopicItem31;
                    break;
                case (ViewModes.DisplayMode)10:
                    currentTopic = TopicItem32;
                    break;
                case (ViewModes.DisplayMode)11:
                    currentTopic = TopicItem33;
                    break;
                case (ViewModes.DisplayMode)12:
                    currentTopic = TopicItem28;
                    break;
                case (ViewModes.DisplayMode)13:
                    currentTopic = TopicItem04;
                    break;
                case (ViewModes.DisplayMode)14:
                    currentTopic = TopicItem17;
                    break;
                case (ViewModes.DisplayMode)15:
                    currentTopic = TopicItem18;
                    break;
                case (ViewModes.DisplayMode)16:
                    currentTopic = TopicItem19;
                    break;
                case (ViewModes.DisplayMode)17:
                    currentTopic = TopicItem20;
                    break;
                case (ViewModes.DisplayMode)18:
                    currentTopic = TopicItem04;
                    break;
                case (ViewModes.DisplayMode)19:
                    currentTopic = TopicItem21;
                    break;
                case (ViewModes.DisplayMode)20:
                    currentTopic = TopicItem04;
                    break;
                case (ViewModes.DisplayMode)21:
                    currentTopic = TopicItem22;
                    break;
                case (ViewModes.DisplayMode)22:
                    currentTopic = TopicItem04;
                    break;
            }
            // Only the first root item is expanded, together with all its descendants. The index
            // and the cast assume the tree has at least one item and that this item is a
            // TreeViewItem; otherwise they throw.
            ExpandAll((TreeViewItem)TopicTree.Items[0]);
            ShowTopic();
        }
        /// <summary>
        /// Recursively sets IsExpanded on item and every nested TreeViewItem. OfType skips child
        /// items that are not TreeViewItem, so those are neither cast nor descended into.
        /// </summary>
        private void ExpandAll(TreeViewItem item)
        {
            item.IsExpanded = true;
            foreach (TreeViewItem child in item.Items.OfType<TreeViewItem>())
            {
                ExpandAll(child);
            }
        }
        /// <summary>
        /// Renders currentTopic into the title, text and picture controls. Each topic is recognised
        /// by reference against the generated TopicItem fields. The tests are separate ifs rather
        /// than else-ifs, but currentTopic is a single reference, so at most one branch matches. A
        /// topic with no matching branch still gets its header as title, with empty text and no
        /// picture.
        /// </summary>
        private void ShowTopic()
        {
            // Clearing all three outputs first means a topic without a picture never keeps the
            // previous topic's picture, and an unmatched topic shows no stale text.
            TitleLabel.Content = string.Empty;
            DescriptionText.Text = string.Empty;
            HelpImage.Source = null;
            if (currentTopic != null)
            {
                if (currentTopic == TopicItem04)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_2;
                }
                if (currentTopic == TopicItem05)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_4;
                    // The picture is loaded by the owner from a name given by ResourceStrings.jj,
                    // and LoadBitmap is called again each time the topic is shown.
                    HelpImage.Source = mainWindow.LoadBitmap(ResourceStrings.jj(-103256793));
                }
                if (currentTopic == TopicItem06)
                {
                    // TopicItem06, TopicItem07 and TopicItem25 join two resource texts with the
                    // same ResourceStrings.jj value between them. TopicItem09 and TopicItem16 join
                    // theirs with nothing between.
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_6 + ResourceStrings.jj(-103268089) + CommonCore.Properties.Resources.sHELP_7;
                }
                if (currentTopic == TopicItem07)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_8 + ResourceStrings.jj(-103268089) + CommonCore.Properties.Resources.sHELP_9;
                    HelpImage.Source = mainWindow.LoadBitmap(ResourceStrings.jj(-103256817));
                }
                if (currentTopic == TopicItem08)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_10;
                    HelpImage.Source = mainWindow.LoadBitmap(ResourceStrings.jj(-103256810));
                }
                if (currentTopic == TopicItem09)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_11 + CommonCore.Properties.Resources.sHELP_12;
                    HelpImage.Source = mainWindow.LoadBitmap(ResourceStrings.jj(-103256706));
                }
                if (currentTopic == TopicItem15)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_13;
                }
                if (currentTopic == TopicItem16)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_14 + CommonCore.Properties.Resources.sHELP_15;
                }
                if (currentTopic == TopicItem17)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_16;
                    HelpImage.Source = mainWindow.LoadBitmap(ResourceStrings.jj(-103256744));
                }
                if (currentTopic == TopicItem18)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_17;
                    HelpImage.Source = mainWindow.LoadBitmap(ResourceStrings.jj(-103255390));
                }
                if (currentTopic == TopicItem19)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_18;
                }
                if (currentTopic == TopicItem20)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_19;
                    HelpImage.Source = mainWindow.LoadBitmap(ResourceStrings.jj(-103255424));
                }
                if (currentTopic == TopicItem21)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_20;
                    HelpImage.Source = mainWindow.LoadBitmap(ResourceStrings.jj(-103255320));
                }
                if (currentTopic == TopicItem22)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_21;
                    HelpImage.Source = mainWindow.LoadBitmap(ResourceStrings.jj(-103255352));
                }
                if (currentTopic == TopicItem23)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_22;
                    HelpImage.Source = mainWindow.LoadBitmap(ResourceStrings.jj(-103255339));
                }
                if (currentTopic == TopicItem11)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_23;
                }
                if (currentTopic == TopicItem12)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_24;
                    HelpImage.Source = mainWindow.LoadBitmap(ResourceStrings.jj(-103255489));
                }
                if (currentTopic == TopicItem13)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_25;
                    HelpImage.Source = mainWindow.LoadBitmap(ResourceStrings.jj(-103255524));
                }
                if (currentTopic == TopicItem14)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_26;
                }
                if (currentTopic == TopicItem24)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_27;
                }
                if (currentTopic == TopicItem25)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_28 + ResourceStrings.jj(-103268089) + CommonCore.Properties.Resources.sHELP_29;
                    HelpImage.Source = mainWindow.LoadBitmap(ResourceStrings.jj(-103255432));
                }
                if (currentTopic == TopicItem26)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_30;
                }
                if (currentTopic == TopicItem27)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_31;
                }
                if (currentTopic == TopicItem28)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_32;
                    HelpImage.Source = mainWindow.LoadBitmap(ResourceStrings.jj(-103255486));
                }
                if (currentTopic == TopicItem29)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_33;
                }
                if (currentTopic == TopicItem30)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_34;
                }
                if (currentTopic == TopicItem31)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_35;
                    HelpImage.Source = mainWindow.LoadBitmap(ResourceStrings.jj(-103255123));
                }
                if (currentTopic == TopicItem32)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_36;
                }
                if (currentTopic == TopicItem33)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_37;
                }
                if (currentTopic == TopicItem34)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_38;
                }
                if (currentTopic == TopicItem35)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_40;
                }
                if (currentTopic == TopicItem36)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_42;
                    HelpImage.Source = mainWindow.LoadBitmap(ResourceStrings.jj(-103255159));
                }
                if (currentTopic == TopicItem37)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_43;
                    HelpImage.Source = mainWindow.LoadBitmap(ResourceStrings.jj(-103255145));
                }
                if (currentTopic == TopicItem38)
                {
                    DescriptionText.Text = CommonCore.Properties.Resources.sHELP_44;
                    HelpImage.Source = mainWindow.LoadBitmap(ResourceStrings.jj(-103255051));
                }
                // The title always comes from the tree item's own Header, so it matches the label
                // shown in the tree.
                TitleLabel.Content = currentTopic.Header;
                // Focus moves to the tree item being shown, including the starting topic chosen in
                // the constructor.
                currentTopic.Focus();
                return;
            }
            // With no current topic, for example after the tree's selection is cleared, the
            // default topic is used and the method runs once more. The second pass ends in the
            // branch above as long as TopicItem04 is set.
            currentTopic = TopicItem04;
            ShowTopic();
        }
        public void OnHelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }
        /// <summary>
        /// Close command handler; it closes the window without setting a DialogResult.
        /// </summary>
        public void OnCloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Stores the selected tree item and redraws. SelectedItem is null when nothing is
        /// selected, and ShowTopic turns that into the default topic. A selected item that is not a
        /// TreeViewItem would make the cast throw.
        /// </summary>
        private void OnTopicSelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            currentTopic = (TreeViewItem)TopicTree.SelectedItem;
            ShowTopic();
        }
        /// <summary>
        /// Owner window, used for the shared dialog setup and for loading topic pictures.
        /// </summary>
        private MainWindow mainWindow;
        /// <summary>
        /// Topic being shown; it is null only briefly, until ShowTopic replaces it with
        /// TopicItem04.
        /// </summary>
        private TreeViewItem currentTopic;
    }
}
