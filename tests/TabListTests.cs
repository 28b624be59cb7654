/*
 * Integration tests that start the example site as an outside process, fetch its pages over HTTP
 * and check the markup of its TabList controls with regular expressions. ExampleHost is a class
 * fixture shared by the tests in TabListTests: its constructor runs the start script and polls
 * Default.aspx until it answers, and Dispose stops the script afterwards. Get fetches a page.
 * Click posts a page back, copying the hidden state fields from an earlier response. Tabs and
 * Picked turn the returned HTML into short strings that the assertions compare.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace EasyTabParts.Tests
{
    /// <summary>
    /// Runs the start command, which serves the example page, for the tests and stops it after them.
    /// </summary>
    public class ExampleHost : IDisposable
    {
        public const string Url = "http://127.0.0.1:8080/";
        private readonly Process _start;

        public ExampleHost()
        {
            // The script is found four directories above the test binaries' base directory.
            _start = Process.Start(new ProcessStartInfo("bash", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../start")) { UseShellExecute = false });
            // A WebException is retried once a second while fewer than 180 tries have failed and
            // the script is still running, so startup has about three minutes. Any other error, or
            // a WebException past those limits, stops the script and is rethrown.
            for (int i = 0; ; i++)
            {
                try { new WebClient().DownloadString(Url + "Default.aspx"); return; }
                catch (WebException) when (i < 180 && !_start.HasExited) { Thread.Sleep(1000); }
                catch { Dispose(); throw; }
            }
        }

        public void Dispose()
        {
            // Kills the script by its process id, then waits for the bash process itself to end.
            Process.Start("kill", _start.Id.ToString()).WaitForExit();
            _start.WaitForExit();
        }
    }

    public class TabListTests : IClassFixture<ExampleHost>
    {
        private static string Get(string path = "Default.aspx")
        {
            return new WebClient().DownloadString(ExampleHost.Url + path);
        }

        /// <summary>Posts the page back as a click on the tab whose UniqueID is given.</summary>
        private static string Click(string page, string tab)
        {
            var form = new NameValueCollection { { "__EVENTTARGET", tab }, { "__EVENTARGUMENT", "" } };
            // Copies __VIEWSTATE and __EVENTVALIDATION from the earlier response so the server can
            // accept the postback. The pattern needs name to come before id in each hidden input.
            foreach (Match m in Regex.Matches(page, "name=\"(__VIEWSTATE|__EVENTVALIDATION)\" id=\"\\w+\" value=\"([^\"]*)\""))
            {
                form.Add(m.Groups[1].Value, m.Groups[2].Value);
            }
            return Encoding.UTF8.GetString(new WebClient().UploadValues(ExampleHost.Url + "Default.aspx", form));
        }

        /// <summary>The tabs of one TabList in order, the selected one in brackets.</summary>
        private static string Tabs(string page, string id)
        {
            // Group 1 matches only for a selected item, so a page whose second of three tabs is
            // selected gives "Home [Products] Contact".
            return string.Join(" ", Regex.Matches(page, "<li( class=\"selected\")?><a id=\"" + id + "_\\d+\"[^>]*>([^<]*)</a></li>")
                .Cast<Match>().Select(m => m.Groups[1].Success ? "[" + m.Groups[2].Value + "]" : m.Groups[2].Value));
        }

        private static string Picked(string page)
        {
            // Returns an empty string if the span is absent, because a failed match's group value
            // is empty.
            return Regex.Match(page, "<span id=\"Picked\">([^<]*)</span>").Groups[1].Value;
        }

        [Fact]
        public void DeclaredItemsAreTabsInOrderAndOnlyTheSelectedOneIsMarked()
        {
            string page = Get();
            Assert.Equal("[Home] Products Contact", Tabs(page, "Tabs"));
            Assert.Contains("<div class=\"blue_embossed_tabs\"><table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr><td><ul><li class=\"selected\"><a id=\"Tabs_0\"", page);
        }

        [Fact]
        public void ThemeOptionsGiveTheClassLayoutAndFontThatTheStylesheetDraws()
        {
            string page = Get();
            string css = Get("TabList.css");
            var divs = Regex.Matches(page, "<div class=\"(\\w+_embossed_tabs\\w*)\">.*?</div>").Cast<Match>().ToList();
            Assert.Equal(new[] { "blue_embossed_tabs", "gold_embossed_tabs_r_v" }, divs.Select(d => d.Groups[1].Value));
            Assert.Contains("</ul></td></tr><tr><td class=\"underline\">", divs[0].Value);
            Assert.Contains("</ul></td><td class=\"underline\">", divs[1].Value);
            Assert.Matches("<a id=\"Tabs_1\"[^>]*style=\"font-weight:bold;font-size:12pt;\"", page);
            Assert.Matches("<a id=\"Regions_1\"[^>]*style=\"font-weight:normal;font-size:10pt;\"", page);
            Assert.All(divs, d => Assert.Contains("." + d.Groups[1].Value + " li.selected", css));
        }

        [Fact]
        public void BoundItemsAreTabsOnceEachAndCanBeClicked()
        {
            string page = Get();
            // Once each, and with nothing selected no tab is marked.
            Assert.Equal("North South East", Tabs(page, "Regions"));

            // "Regions$1" is the UniqueID of the second bound tab, whose anchor is rendered as
            // Regions_1.
            page = Click(page, "Regions$1");
            Assert.Equal("North [South] East", Tabs(page, "Regions"));
            Assert.Equal("South", Picked(page));
        }

        [Fact]
        public void ClickingATabSelectsItAndRaisesTheEventOnlyWhenTheSelectionChanges()
        {
            string page = Get();
            // Home is already selected, so the empty Picked shows that no selection-changed event
            // was raised.
            string same = Click(page, "Tabs$0");
            Assert.Equal("[Home] Products Contact", Tabs(same, "Tabs"));
            Assert.Equal("", Picked(same));

            // Each click posts the state returned by the one before it.
            page = Click(Click(page, "Tabs$1"), "Tabs$2");
            Assert.Equal("Home Products [Contact]", Tabs(page, "Tabs"));
            Assert.Equal("Contact", Picked(page));
        }
    }
}
