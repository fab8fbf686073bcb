/*
 * Starts the WPF application: Main builds the App, sets MainWindow.xaml as the startup window, and
 * runs the message loop on an STA thread until shutdown.
 */
using System;
using System.Windows;

namespace GeographicRepresentation.UILib
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        [System.Diagnostics.DebuggerNonUserCode]
        public void InitializeComponent()
        {
            this.StartupUri = new System.Uri("MainWindow.xaml",System.UriKind.Relative);
        }

        [System.STAThreadAttribute()]
        [System.Diagnostics.DebuggerNonUserCode()]
        public static void Main()
        {
            App app = new App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
