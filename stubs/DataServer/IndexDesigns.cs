// Stand-in for the data server's publishing side: runs the program's own design indexer
// (FrmIndexFolder, Tools > Upload Online Designs, "local only") on a design library folder, which
// writes its designs.index (and bom.index from a bom.csv there). serve.sh compiles it with mcs.
using System;
using System.Reflection;
using System.Windows.Forms;
using RenveLix;

static class IndexDesigns
{
    [STAThread]
    static int Main(string[] args)
    {
        const BindingFlags any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;
        Utilities.encryptionSettings.Password = (string)typeof(frmMain).GetField("Hazpass", any).GetValue(null);
        var form = new FrmIndexFolder();
        typeof(FrmIndexFolder).GetField("PW", any).SetValue(form, Utilities.encryptionSettings.Password);
        Func<string, Control> control = name => (Control)typeof(FrmIndexFolder).GetField(name, any).GetValue(form);
        var timer = new Timer { Interval = 200 };
        timer.Tick += delegate { if (control("btBegin").Text != "&Cancel") form.Close(); };
        form.Shown += delegate
        {
            control("tbLocalFolder").Text = args[0];
            ((CheckBox)control("cbFile")).Checked = true;
            ((Button)control("btBegin")).PerformClick();
            timer.Start();
        };
        Application.Run(form);
        return control("btBegin").Text == "&Close" ? 0 : 1;
    }
}
