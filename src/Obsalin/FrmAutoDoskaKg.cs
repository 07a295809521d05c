/*
 * The worker: collects leads, ads with their phones, from doska.kg for one account, as its
 * session's settings say. It is never shown; closing it disposes it, which ends a running collection.
 */
using AngleSharp.Dom;
using AngleSharp.Html.Parser;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Obsalin;

public class FrmAutoDoskaKg : Form
{
    /// <summary>
    /// This holds the search inputs, Cfg, targets, results, counts and logs of one account.
    /// FrmTemplate reads it as the worker writes it.
    /// </summary>
    public readonly AppSession Session;
    public readonly dynamic FrmMenu;
    /// <summary>
    /// One client serves every worker instance, so no connection is created per request.
    /// </summary>
    static readonly HttpClient Http = new HttpClient();
    readonly Random Random = new Random();
    /// <summary>
    /// Every read and wait gets this token, so cancelling it stops a collection at its next await.
    /// </summary>
    readonly CancellationTokenSource Cts = new CancellationTokenSource();

    public FrmAutoDoskaKg(Account account, dynamic frmMenu)
    {
        Session = new AppSession(account.Code, account.Name, new AppSettings());
        FrmMenu = frmMenu;
        // Closing disposes the form, and disposal is the only place the token is cancelled.
        Disposed += (sender, e) => Cts.Cancel();
    }

    /// <summary>
    /// Runs one collection in the background; Session.IsProcessing is true until it ends. Once the
    /// worker is closed, a collection ends at its first step.
    /// </summary>
    public void Start()
    {
        // IsProcessing is set before Task.Run returns, so a second Start made while the first run
        // is queued or running does nothing.
        if (Session.IsProcessing) return;
        Session.IsProcessing = true;
        Task.Run(() => Collect(Cts.Token));
    }

    public void ResetCount()
    {
        Session.JmlInsert = 0;
        Session.JmlUpdate = 0;
        Session.JmlIgnored = 0;
        // LastUpdate is bumped so that FrmTemplate's timer notices the change and redraws the
        // zeroed counts.
        Session.LastUpdate = DateTime.UtcNow;
    }

    /// <summary>
    /// Collecting runs in two phases: list pages gather targets until the limit is reached, then
    /// each target's own page is read and saved or ignored.
    /// </summary>
    async Task Collect(CancellationToken stop)
    {
        var cfg = Session.Cfg;
        try
        {
            // Each run starts again from page 1 with no targets. Results and counts are kept, so a
            // second run updates the leads it finds again.
            Session.Page = 1;
            Session.Targets = new List<LeadTarget>();
            Session.ListIds = new List<string>();
            while (Session.Targets.Count < Session.TargetLimit)
            {
                var list = await Read(cfg.Url + "/search?q=" + Uri.EscapeDataString(Session.SearchKeyword)
                    + "&category=" + Uri.EscapeDataString(Session.Category) + "&page=" + Session.Page, stop);
                // A failed list read ends the listing, but the targets gathered so far still go on
                // to the detail phase.
                if (list == null) break;
                foreach (var ad in list.QuerySelectorAll("a.ad"))
                {
                    var id = ad.GetAttribute("data-id");
                    // This uses continue rather than break, so the rest of the page is skipped
                    // once the limit is hit. An id already seen on an earlier page is not added
                    // twice.
                    if (Session.Targets.Count == Session.TargetLimit || Session.ListIds.Contains(id)) continue;
                    Session.ListIds.Add(id);
                    Session.Targets.Add(new LeadTarget { Id = id, Url = cfg.Url + ad.GetAttribute("href") });
                }
                // The wait comes after every list page, including the last one, before the next
                // link is checked.
                await Wait(cfg.IntervalListMin, cfg.IntervalListMax, stop);
                if (list.QuerySelector("a.next") == null) break;
                await Wait(cfg.IntervalNextPageMin, cfg.IntervalNextPageMax, stop);
                Session.Page++;
            }

            // The prefix is the text between the markers. For example, "ф+996ж 555123456" gives
            // "+996" and "ф0ж 555123456" gives "0".
            var prefix = cfg.PhoneFormat.GetBetween("ф", "ж");
            // Empty pieces are dropped because Contains("") is true for every URL. Without this,
            // "/ad/5||" or an empty filter would block all targets.
            var blocked = cfg.FilterUrls.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var target in Session.Targets)
            {
                // A substring test is used, so "/ad/5" also blocks "/ad/50".
                if (blocked.Any(target.Url.Contains))
                {
                    Ignore(target, "blocked url");
                    continue;
                }
                await Wait(cfg.IntervalDetailMin, cfg.IntervalDetailMax, stop);
                var page = await Read(target.Url, stop);
                // A target whose page fails to load is skipped and is not counted as ignored.
                if (page == null) continue;
                // A phone is written as the format's prefix and the number's own last nine digits.
                var digits = Regex.Replace(page.QuerySelector(".phone")?.TextContent ?? "", @"\D", "");
                // For example, the text "0555 123-456" gives the digits "0555123456", and its last
                // nine digits with prefix "0" give "0555123456". A missing .phone element or fewer
                // than nine digits gives "".
                var phone = digits.Length < 9 ? "" : prefix + digits.Substring(digits.Length - 9);
                // When an initial is set, an empty phone never starts with prefix+initial. For
                // example, with prefix "0" and initial "555", "0555123456" is kept and
                // "0700111222" is ignored.
                if (cfg.IsSaveOnlyHasPhone && phone == "")
                    Ignore(target, "no phone");
                else if (!string.IsNullOrEmpty(cfg.FilterPhoneInitial) && !phone.StartsWith(prefix + cfg.FilterPhoneInitial))
                    Ignore(target, "phone initial");
                else
                    Save(target, page.QuerySelector("h1")?.TextContent.Trim(), phone);
            }
            AddLog("Done");
        }
        catch (OperationCanceledException)
        {
            // Cancellation thrown from Task.Delay or GetAsync ends up here, because Read lets it
            // through.
            AddLog("Stopped");
        }
        catch (Exception ex)
        {
            Report(ex.Message);
        }
        finally
        {
            // This runs on every outcome, so Start works again after a run finishes, fails or is
            // stopped.
            Session.IsProcessing = false;
        }
    }

    /// <summary>
    /// The method records the URL as LastProcess and returns the parsed page. Any failure gives
    /// null after a log entry, except one that happens after cancellation, which propagates to
    /// Collect.
    /// </summary>
    async Task<IDocument> Read(string url, CancellationToken stop)
    {
        Session.LastProcess = url;
        try
        {
            var response = await Http.GetAsync(url, stop);
            // A status outside 2xx throws here and is reported like a network error.
            var html = await response.EnsureSuccessStatusCode().Content.ReadAsStringAsync();
            AddLog("Read " + url);
            return new HtmlParser().ParseDocument(html);
        }
        catch (Exception ex) when (!stop.IsCancellationRequested)
        {
            Report(url + " " + ex.Message);
            return null;
        }
    }

    Task Wait(int min, int max, CancellationToken stop)
    {
        // Random.Next excludes its upper bound, so adding one makes max reachable: (5, 7) waits 5,
        // 6 or 7 seconds, and (0, 0) does not wait. A min more than one above max makes
        // Random.Next throw, and Collect reports that as an error.
        return Task.Delay(Random.Next(min, max + 1) * 1000, stop);
    }

    void Save(LeadTarget target, string title, string phone)
    {
        // Leads are matched by ad id. A found lead is changed in place and counted as updated, and
        // a new one is appended and counted as inserted.
        var lead = Session.Results.Find(r => r.Id == target.Id) ?? new Lead { Id = target.Id };
        lead.Url = target.Url;
        lead.Title = title;
        lead.Phone = phone;
        if (Session.Results.Contains(lead))
            Session.JmlUpdate++;
        else
        {
            Session.Results.Add(lead);
            Session.JmlInsert++;
        }
        AddLog("Saved " + target.Url + " " + phone);
    }

    void Ignore(LeadTarget target, string why)
    {
        Session.JmlIgnored++;
        AddLog("Ignored " + target.Url + ": " + why);
    }

    void Report(string text)
    {
        AddLog(text);
        App.Debug(text, "ERROR");
    }

    void AddLog(string text)
    {
        // Each log entry also bumps LastUpdate, which is the signal FrmTemplate polls to redraw.
        Session.Logs.Add(new Log { Time = DateTime.Now, Text = text });
        Session.LastUpdate = DateTime.UtcNow;
    }
}
