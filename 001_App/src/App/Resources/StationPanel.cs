using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace App.Resources
{
    /// <summary>
    /// One stored station in MainWindow2's station list (FileList), as MainWindow2 fills it from a
    /// station database; its dialogs (ShowRecordDialog, ShowEditDialog, BuildValuePanel) take it
    /// as StationRecord. Exists nowhere in this program; written from those callers, laid out as
    /// the GridApplication's StationPanel, the same tile: the icon (tooltip: the value panel), the
    /// last command and error (tooltip: the text), and the buttons that open the stored record,
    /// edit it and open the newest file of the serial number.
    /// </summary>
    public sealed class StationPanel : UserControl
    {
        internal MainWindow StationSource;

        internal MainWindow2 Actions;

        public int Nastenka_ID { get; set; }
        public string stanice_CS { get; set; }
        public BitmapImage IkonaObrazek { get; set; }
        public string Time { get; set; }
        public string Name_station { get; set; }
        public string Serial_number { get; set; }
        public string Type_device { get; set; }
        public string PocetAkci { get; set; }
        public string PosledniCommand { get; set; }
        public string PosledniChyba { get; set; }
        public string ProcentaFW { get; set; }

        private readonly Button recordButton = new Button { Content = CommonCore.Properties.Resources.sZobrazit };

        private readonly Button editButton = new Button { Content = CommonCore.Properties.Resources.sEditovatV };

        private readonly Button serialButton = new Button();

        public StationPanel(MainWindow source, MainWindow2 actions)
        {
            StationSource = source;
            Actions = actions;
            IkonaObrazek = new BitmapImage();
            DataContext = this;
            StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
            Image image = new Image { Width = 24, Height = 24 };
            image.SetBinding(Image.SourceProperty, new Binding("IkonaObrazek"));
            image.MouseEnter += (sender, e) => image.ToolTip = Actions.BuildValuePanel(this);
            panel.Children.Add(image);
            foreach (string name in new[] { "Time", "Name_station", "Serial_number", "Type_device", "PocetAkci", "ProcentaFW" })
            {
                Label label = new Label();
                label.SetBinding(ContentControl.ContentProperty, new Binding(name));
                panel.Children.Add(label);
            }
            Label commandLabel = new Label();
            commandLabel.SetBinding(ContentControl.ContentProperty, new Binding("PosledniCommand"));
            commandLabel.MouseEnter += (sender, e) => commandLabel.ToolTip = StationSource.CreateMessagePanel(PosledniCommand);
            panel.Children.Add(commandLabel);
            Label errorLabel = new Label();
            errorLabel.SetBinding(ContentControl.ContentProperty, new Binding("PosledniChyba"));
            errorLabel.MouseEnter += (sender, e) => errorLabel.ToolTip = StationSource.CreateMessagePanel(PosledniChyba);
            panel.Children.Add(errorLabel);
            serialButton.SetBinding(ContentControl.ContentProperty, new Binding("Serial_number"));
            recordButton.Click += OnButtonClick;
            editButton.Click += OnButtonClick;
            serialButton.Click += OnButtonClick;
            panel.Children.Add(recordButton);
            panel.Children.Add(editButton);
            panel.Children.Add(serialButton);
            Content = panel;
        }

        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            if (sender == recordButton)
            {
                Actions.ShowRecordDialog(this);
            }
            if (sender == editButton)
            {
                Actions.ShowEditDialog(this);
            }
            if (sender == serialButton)
            {
                StationSource.OpenLatestFile(Serial_number);
            }
        }
    }
}
