// Stand-in for CefSharp.WinForms' ChromiumWebBrowser, an embedded Chromium browser (a renderer),
// which no package registry here serves. It shows nothing and runs no script.
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control
    {
        /// <summary>
        /// The real browser runs the script in its page; this stand-in has no page.
        /// </summary>
        public void ExecuteScriptAsync(string script)
        {
        }
    }
}
