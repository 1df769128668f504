/*
 * The drop area CompareWindow puts in its ContentHost: the parameter files dropped on it are kept in
 * files, which CompareClick compares (the first two). No file holds this class; it is written from
 * that caller.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace App
{
    internal sealed class FilePairContent : Label
    {
        /// <summary>
        /// The paths of the files last dropped, in drop order; null until something is dropped.
        /// </summary>
        internal string[] files;

        public FilePairContent()
        {
            AllowDrop = true;
            MinWidth = 200;
            Drop += OnDrop;
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                files = (string[])e.Data.GetData(DataFormats.FileDrop);
                Content = string.Join(Environment.NewLine, files);
            }
        }
    }
}
