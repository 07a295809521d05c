/*
 * Stands in for the doska.kg site: serves list pages and ad pages, in the markup that the worker
 * reads, from a file of ads (id|category|title|phone, "none" for no phone; "#" starts a comment line).
 * Usage: DoskaKg.exe PORT [ADS_FILE]
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

public static class Program
{
    const int PageSize = 3;

    public static void Main(string[] args)
    {
        var file = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ads.txt");
        var ads = File.ReadAllLines(file).Where(l => l.Trim() != "" && !l.StartsWith("#")).Select(l => l.Split('|')).ToList();
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
        listener.Start();
        Console.WriteLine("Serving " + file + " on " + listener.Prefixes.First());
        while (true)
        {
            var context = listener.GetContext();
            var query = context.Request.QueryString;
            var path = context.Request.Url.AbsolutePath;
            var html = new StringBuilder("<html><body>");
            if (path == "/search")
            {
                // Ads whose title holds the keyword, in the category where one is given, newest first.
                var found = ads.Where(a => a[2].IndexOf(query["q"] ?? "", StringComparison.OrdinalIgnoreCase) >= 0
                        && (string.IsNullOrEmpty(query["category"]) || a[1] == query["category"]))
                    .OrderByDescending(a => int.Parse(a[0])).ToList();
                int page = int.TryParse(query["page"], out var n) && n > 1 ? n : 1;
                foreach (var ad in found.Skip((page - 1) * PageSize).Take(PageSize))
                    html.AppendFormat("<a class=\"ad\" data-id=\"{0}\" href=\"/ad/{0}\">{1}</a><br>", ad[0], WebUtility.HtmlEncode(ad[2]));
                if (found.Count > page * PageSize)
                    html.AppendFormat("<a class=\"next\" href=\"/search?q={0}&amp;category={1}&amp;page={2}\">Next</a>",
                        Uri.EscapeDataString(query["q"] ?? ""), Uri.EscapeDataString(query["category"] ?? ""), page + 1);
            }
            var shown = path.StartsWith("/ad/") ? ads.FirstOrDefault(a => "/ad/" + a[0] == path) : null;
            if (shown != null)
            {
                html.AppendFormat("<h1>{0}</h1>", WebUtility.HtmlEncode(shown[2]));
                if (shown[3] != "none") html.AppendFormat("<div class=\"phone\">{0}</div>", WebUtility.HtmlEncode(shown[3]));
            }
            else if (path != "/search") context.Response.StatusCode = 404;
            var body = Encoding.UTF8.GetBytes(html.Append("</body></html>").ToString());
            context.Response.ContentType = "text/html; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
