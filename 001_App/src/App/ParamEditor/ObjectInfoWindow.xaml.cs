/*
 * Dialog that asks for an object's name and description. Accept, reached by the OK button or
 * Enter, copies both texts and the current local time into Result and closes with DialogResult
 * true. A caller therefore reads Result only when ShowDialog returns true.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace App.ParamEditor
{
    /// <summary>
    /// Interaction logic for ObjectInfoWindow.xaml
    /// </summary>
    public sealed partial class ObjectInfoWindow : Window
    {
        public ObjectInfoWindow.ObjectInfo Result = new ObjectInfoWindow.ObjectInfo();

        #region Data members

        private MainWindow controller;

        #endregion

        #region Constructor

        public ObjectInfoWindow(MainWindow controller)
        {
            InitializeComponent();
            this.controller = controller;
            this.controller.ConfigureWindowLayout(this);
            this.infoTextBlock.Text = "Для продолжения загрузки выберите 2 файла (Torlavik.exe-файл и Torlavik.dat-файл). Выбранные файлы будут отображены снизу, если они нужного формата. После этого нажмите ";
            this.nameLabel.Content = "_Название объекта:";
            this.descriptionLabel.Content = "_Описание:";
            // Puts the caret in the name box so typing can start at once.
            this.nameTextBox.Focus();
        }

        #endregion

        #region Interaction

        private void HelpCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void CloseCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            base.Close();
        }

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            this.Accept();
        }

        private void Accept()
        {
            // No check is made, so empty name and description texts are passed through as they
            // are.
            this.Result.Name = this.nameTextBox.Text;
            this.Result.Description = this.descriptionTextBox.Text;
            // The timestamp is taken when the user accepts, not when the window opened.
            this.Result.CreatedAt = DateTime.Now;
            base.DialogResult = new bool?(true);
            base.Close();
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            // The live key state is tested instead of e.Key, so any key pressed while Enter is
            // held also accepts.
            bool isEnterDown = Keyboard.IsKeyDown(Key.Return);
            if (isEnterDown)
            {
                this.Accept();
            }
        }

        public sealed class ObjectInfo
        {
            public string Name;

            public string Description;

            public DateTime CreatedAt;
        }

        #endregion
    }
}
