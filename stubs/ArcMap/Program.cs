// Stands in for the GIS host (ArcMap): creates the application with a new document, starts the
// add-in with the application as its hook and shows a toolbar with the OLIVIA button. The button
// is clicked and updated through its command interface, as the host does.
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.SystemUI;
using OliviaAddIn;
using OliviaAddIn.Internal;

static class Program
{
    [STAThread]
    static void Main()
    {
        object hook = new MxApplicationClass();
        IExtension addin = new AddInStartupObject();
        addin.Startup(ref hook);

        ICommand comando = new ButtonInicio();
        var boton = new Button { Text = "OLIVIA", Dock = DockStyle.Fill };
        boton.Click += (s, e) => comando.OnClick();
        var barra = new Form { Text = "ArcMap", Width = 220, Height = 90 };
        barra.Controls.Add(boton);
        var timer = new Timer { Interval = 300 };
        timer.Tick += (s, e) => boton.Enabled = comando.Enabled;
        timer.Start();

        Application.Run(barra);
        addin.Shutdown();
    }
}
