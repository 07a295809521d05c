/*
 * The plug-in's jobs through AppPlugin and its forms' own controls, as the host joins them.
 */
using Obsalin;
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PluginTests
{
    static AppPlugin NewPlugin(int id = 1)
    {
        var plugin = new AppPlugin(new Account { Id = id, Code = "kg", Name = "test" }, null);
        var cfg = plugin.FrmPlugin.Session.Cfg;
        cfg.IntervalListMin = cfg.IntervalListMax = cfg.IntervalNextPageMin = cfg.IntervalNextPageMax = 0;
        cfg.IntervalDetailMin = cfg.IntervalDetailMax = 0;
        return plugin;
    }

    static T Get<T>(Form form, string name)
    {
        return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    static void WaitFor(Func<bool> done)
    {
        for (int i = 0; i < 100 && !done(); i++)
        {
            Application.DoEvents();
            Thread.Sleep(100);
        }
        Assert.True(done());
    }

    [Fact]
    public void SettingsDialogShowsTheSessionsOptionsAndOkStoresThem()
    {
        var session = NewPlugin().FrmPlugin.Session;
        session.Cfg.FilterUrls = "spam";
        session.Cfg.PhoneFormat = "ф0ж 555123456";
        var form = new FrmAutoDoskaKgSetting(session);
        form.Show();
        Assert.Equal(CT.Current.Options, form.Text);
        Assert.Equal("spam", Get<TextBox>(form, "FilterUrls").Text);
        Assert.Equal(1, Get<ComboBox>(form, "PhoneFormat").SelectedIndex);
        Get<TextBox>(form, "IntervalDetailMin").Text = "";
        Get<TextBox>(form, "IntervalDetailMax").Text = "";
        Get<TextBox>(form, "FilterUrls").Text = "/ad/1";
        Get<Button>(form, "btnOK").PerformClick();
        Assert.Equal((5, 7, "/ad/1"), (session.Cfg.IntervalDetailMin, session.Cfg.IntervalDetailMax, session.Cfg.FilterUrls));
        Assert.Equal(DialogResult.OK, form.DialogResult);
    }

    [Fact]
    public void SettingsDialogResetsToTheDefaultsAndShowsThePhoneInitialInfo()
    {
        var session = NewPlugin().FrmPlugin.Session;
        var form = new FrmAutoDoskaKgSetting(session);
        form.Show();
        Get<ComboBox>(form, "PhoneFormat").SelectedIndex = 0;
        Get<TextBox>(form, "FilterPhoneInitial").Text = "555";
        Assert.Equal("+996555ф||" + CT.Current.PhoneInitial, Get<Label>(form, "FilterPhoneInitialInfo").Text);
        Get<Button>(form, "BtnReset").PerformClick();
        Assert.Equal("", Get<TextBox>(form, "FilterPhoneInitial").Text);
    }
}
