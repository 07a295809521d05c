/*
 * Does the host program's part, and no more: makes an account, a menu form and the plug-in, titles
 * the menu with the plug-in's name, shows its template window, and commands it through IPlugin2.
 * Its first argument, where given, is the site's address.
 */
using Obsalin;
using System;
using System.Windows.Forms;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        var account = new Account { Id = 1, Code = "demo", Name = "Demo" };
        var menu = new Form { Width = 680, Height = 520 };
        var plugin = new AppPlugin(account, menu);
        if (args.Length > 0) plugin.FrmPlugin.Session.Cfg.Url = args[0];
        IPlugin2 host = plugin;
        menu.Text = host.Name();

        var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
        foreach (var (text, click) in new (string, Action)[] { ("Start", () => host.Start()), ("Stop", host.Stop), ("Reset count", host.ResetCount) })
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += (sender, e) => click();
            buttons.Controls.Add(button);
        }
        var form = host.PluginForm();
        form.TopLevel = false;
        form.FormBorderStyle = FormBorderStyle.None;
        form.Dock = DockStyle.Fill;
        menu.Controls.Add(form);
        menu.Controls.Add(buttons);
        form.Show();
        Application.Run(menu);
    }
}
