using System;

namespace RaldeVex
{
    /// <summary>The converter's start: opens Window1, which reads the command line itself.</summary>
    public class App : System.Windows.Application
    {
        [STAThread]
        public static void Main()
        {
            new App().Run(new Window1());
        }
    }
}
