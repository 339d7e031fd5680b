/*
 * Starts the WPF application with a new MainWindow as its main window.
 */
using System;
using System.Windows;

namespace Client
{
    public class AppMain : Application
    {
        /// <summary>
        /// WPF needs the UI thread in a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            new AppMain().Run(new MainWindow());
        }
    }
}
