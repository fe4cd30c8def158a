namespace RenveLix.My
{
    using Microsoft.VisualBasic.ApplicationServices;
    using System;
    using System.Diagnostics;
    internal class MyApplication : WindowsFormsApplicationBase
    {
        private static MyApplication MyApp;
        internal static MyApplication Application
        {
            get
            {
                return MyApp;
            }
        }

        [STAThread]
        static void Main(String[] args)
        {
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            MyApp = new MyApplication();
            MyApp.Run(args);
        }

        [System.Diagnostics.DebuggerStepThrough()]
        public MyApplication() : 
                base(Microsoft.VisualBasic.ApplicationServices.AuthenticationMode.Windows)
        {
            this.IsSingleInstance = false;
            this.EnableVisualStyles = true;
            this.SaveMySettingsOnExit = true;
            this.ShutdownStyle = Microsoft.VisualBasic.ApplicationServices.ShutdownMode.AfterMainFormCloses;
        }

        [System.Diagnostics.DebuggerStepThrough()]
        protected override void OnCreateMainForm()
        {
            this.MainForm = RenveLix.frmMain.DefaultInstance;
        }
    }
}
