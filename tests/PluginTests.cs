/*
 * The plug-in's jobs through AppPlugin and its forms' own controls, against the stand-in site.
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
    static readonly string Site = StartSite();

    /// <summary>
    /// Binding port 0 makes the system pick a free port, which is then released for the site. The
    /// one-second sleep gives the site's listener time to start.
    /// </summary>
    static string StartSite()
    {
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        var port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        new Thread(() => Program.Main(new[] { port.ToString() })) { IsBackground = true }.Start();
        Thread.Sleep(1000);
        return "http://127.0.0.1:" + port;
    }

    static AppPlugin NewPlugin(int id = 1)
    {
        // The menu is null because the worker stores it without calling it.
        var plugin = new AppPlugin(new Account { Id = id, Code = "kg", Name = "test" }, null);
        var cfg = plugin.FrmPlugin.Session.Cfg;
        cfg.Url = Site;
        // Zero intervals make every Wait finish at once.
        cfg.IntervalListMin = cfg.IntervalListMax = cfg.IntervalNextPageMin = cfg.IntervalNextPageMax = 0;
        cfg.IntervalDetailMin = cfg.IntervalDetailMax = 0;
        return plugin;
    }

    static T Get<T>(Form form, string name)
    {
        // Controls are reached through their private fields by name, so renaming a field breaks
        // these tests.
        return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    static void WaitFor(Func<bool> done)
    {
        // Polling lasts about ten seconds at most, and DoEvents lets the form's refresh timer tick
        // meanwhile.
        for (int i = 0; i < 100 && !done(); i++)
        {
            Application.DoEvents();
            Thread.Sleep(100);
        }
        Assert.True(done());
    }

    static void Run(AppPlugin plugin)
    {
        plugin.Start();
        WaitFor(() => !plugin.FrmPlugin.Session.IsProcessing);
    }

    [Fact]
    public void NameJoinsCodeAndIdAroundOneSeparator()
    {
        string first = NewPlugin(7).Name(), second = NewPlugin(8).Name();
        // The name is the code, one separator character, then the id, so the first three
        // characters of "kg?7" are reused for id 8.
        Assert.Matches("^kg.7$", first);
        Assert.Equal(first.Substring(0, 3) + "8", second);
    }

    [Fact]
    public void StartCollectsWhatTheSettingsLetThroughAndCountsUpdates()
    {
        var plugin = NewPlugin();
        var session = plugin.FrmPlugin.Session;
        session.SearchKeyword = "iphone";
        session.Category = "phones";
        session.Cfg.PhoneFormat = "ф0ж 555123456";
        session.Cfg.FilterUrls = "/ad/5||";
        session.Cfg.IsSaveOnlyHasPhone = true;
        Run(plugin);
        // Results keep the site's order. /ad/5 is ignored as blocked and a phone-less ad as "no
        // phone", giving two ignored. The empty pieces of "/ad/5||" block nothing.
        Assert.Equal(new[] { "6 0555222333", "2 0700111222", "1 0555123456" }, session.Results.Select(l => l.Id + " " + l.Phone));
        Assert.Equal((3, 0, 2), (session.JmlInsert, session.JmlUpdate, session.JmlIgnored));

        session.Cfg.FilterPhoneInitial = "555";
        Run(plugin);
        // The same ids are found again, so two leads are updated, not inserted. The 0700 phone
        // fails initial "555", adding one ignore to the two repeats: 2+3=5.
        Assert.Equal((3, 2, 5), (session.JmlInsert, session.JmlUpdate, session.JmlIgnored));
        plugin.ResetCount();
        Assert.Equal((0, 0, 0), (session.JmlInsert, session.JmlUpdate, session.JmlIgnored));
    }

    [Fact]
    public void StopEndsARunningCollection()
    {
        var plugin = NewPlugin();
        var session = plugin.FrmPlugin.Session;
        // A 60-second list wait holds the worker after the first page, whose targets are already
        // stored, so Stop lands mid-wait.
        session.Cfg.IntervalListMin = session.Cfg.IntervalListMax = 60;
        plugin.Start();
        WaitFor(() => session.Targets.Count > 0);
        plugin.Stop();
        WaitFor(() => !session.IsProcessing);
        // Cancellation comes before the detail phase, so nothing is saved.
        Assert.Empty(session.Results);
    }

    [Fact]
    public void ASiteThatDoesNotAnswerEndsTheRunWithALog()
    {
        var plugin = NewPlugin();
        // Nothing listens on port 1, so the first list read fails and its log entry begins with
        // the URL.
        plugin.FrmPlugin.Session.Cfg.Url = "http://127.0.0.1:1";
        Run(plugin);
        Assert.Contains(plugin.FrmPlugin.Session.Logs, l => l.Text.StartsWith("http://127.0.0.1:1/search"));
    }

    [Fact]
    public void TemplateWindowWritesItsInputsToTheSessionAndShowsIt()
    {
        var plugin = NewPlugin();
        var session = plugin.FrmPlugin.Session;
        var form = plugin.PluginForm();
        form.Show();
        Get<TextBox>(form, "SearchKeyword").Text = "iphone";
        Get<TextBox>(form, "Category").Text = "phones";
        // A limit of 1 makes the run save a single lead, which the grid check below relies on.
        Get<TextBox>(form, "TargetLimit").Text = "1";
        Assert.Equal(("iphone", "phones", 1), (session.SearchKeyword, session.Category, session.TargetLimit));
        Run(plugin);
        // The grid fills only on a timer tick, which WaitFor's message pumping lets run.
        WaitFor(() => Get<DataGridView>(form, "Grid").Rows.Count == 1);
        Assert.Equal(string.Format(CT.Current.Counts, 1, 0, 0), Get<Label>(form, "LblCounts").Text);
        Assert.Equal("Done", Get<Label>(form, "LblLog").Text);
    }

    [Fact]
    public void SettingsDialogShowsTheSessionsOptionsAndOkStoresThem()
    {
        var session = NewPlugin().FrmPlugin.Session;
        // The options are set before the dialog is built, so it must show them when it loads.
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
        // Blank interval boxes are expected to store the defaults 5 and 7, while the edited filter
        // is stored as typed.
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
        // The info label is expected to rebuild from the chosen format's prefix and the typed
        // initial as the text changes.
        Assert.Equal("+996555ф||" + CT.Current.PhoneInitial, Get<Label>(form, "FilterPhoneInitialInfo").Text);
        Get<Button>(form, "BtnReset").PerformClick();
        Assert.Equal("", Get<TextBox>(form, "FilterPhoneInitial").Text);
    }
}
