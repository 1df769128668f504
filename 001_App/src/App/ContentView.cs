using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace App
{
    // Exists nowhere in the tree under any name: its plainest working form, read off its callers
    // (the wizard: the shell and the language window open it; the arrow keys step it through the WIZZARD steps
    // and on the connect, diagnostics and last steps press the matching button instead). A done step moves on; finish closes it.
    // In CUSTOM builds the steps left unticked in the step chooser (WizardWindow) are skipped and its
    // filter button opens the chooser, as the calculator's wizard does with the same chooser.
    public sealed class ContentView : Window
    {
        private MainWindow mainWindow;

        private DisplayMode.WIZZARD[] steps;

        private int stepIndex;

        private readonly Label stepLabel = new Label();

        internal Button ConnectButton = new Button();

        internal Button DiagnosticsButton = new Button();

        internal Button FinishButton = new Button();

        private readonly Button FilterButton = new Button();

        internal DisplayMode.WIZZARD CurrentStep
        {
            get { return steps[stepIndex]; }
        }

        public ContentView(MainWindow owner)
        {
            mainWindow = owner;
            ConnectButton.Click += OnConnectClick;
            DiagnosticsButton.Click += OnDiagnosticsClick;
            FinishButton.Click += OnFinishClick;
            FilterButton.Click += OnFilterClick;
            FilterButton.Visibility = mainWindow.OemVersion == Telves.Comms.Core.Enums.OEM_Version.CUSTOM ? Visibility.Visible : Visibility.Collapsed;
            LoadSteps();
            StackPanel panel = new StackPanel();
            panel.Children.Add(FilterButton);
            panel.Children.Add(stepLabel);
            panel.Children.Add(ConnectButton);
            panel.Children.Add(DiagnosticsButton);
            panel.Children.Add(FinishButton);
            Content = panel;
            ShowStep();
            mainWindow.ConfigureWindow(this);
        }

        private void LoadSteps()
        {
            stepIndex = 0;
            steps = (DisplayMode.WIZZARD[])Enum.GetValues(typeof(DisplayMode.WIZZARD));
            if (mainWindow.OemVersion == Telves.Comms.Core.Enums.OEM_Version.CUSTOM)
                steps = steps.Except(new WizardWindow(mainWindow).GetSelectedSteps()).ToArray();
        }

        private void OnFilterClick(object sender, RoutedEventArgs e)
        {
            if (new WizardWindow(mainWindow).ShowDialog() == true)
            {
                LoadSteps();
                ShowStep();
            }
        }

        private void ShowStep()
        {
            stepLabel.Content = CurrentStep.ToString();
        }

        internal bool IsFinalStep()
        {
            return stepIndex == steps.Length - 1;
        }

        internal void NextStep()
        {
            if (!IsFinalStep())
                stepIndex++;
            ShowStep();
        }

        internal void PreviousStep()
        {
            if (stepIndex > 0)
                stepIndex--;
            ShowStep();
        }

        /// <summary>
        /// Jumps to a step (the parameter window moves an upgrade on to the meter parameters).
        /// </summary>
        internal void Navigate(DisplayMode.WIZZARD step)
        {
            int index = Array.IndexOf(steps, step);
            if (index >= 0)
                stepIndex = index;
            ShowStep();
        }

        internal void OnConnectClick(object sender, RoutedEventArgs e)
        {
            NextStep();
        }

        internal void OnDiagnosticsClick(object sender, RoutedEventArgs e)
        {
            NextStep();
        }

        internal void OnFinishClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
