using CefSharp.WinForms;
using Newtonsoft.Json;

namespace DraviTix.Forms
{
    /// <summary>
    /// Posts messages to the page of the embedded browser; without a browser there is no one to
    /// tell and nothing happens.
    /// </summary>
    static class CefObjectTools
    {
        /// <summary>
        /// Posts the topic with its JSON data.
        /// </summary>
        public static void PostMessage(ChromiumWebBrowser _browser, string _topic, string _json)
        {
            if (_browser == null)
                return;
            _browser.ExecuteScriptAsync($"window.postMessage({{ topic: {JsonConvert.SerializeObject(_topic)}, data: {_json} }}, '*');");
        }

        /// <summary>
        /// Posts the topic with an id and a result.
        /// </summary>
        public static void PostMessage(ChromiumWebBrowser _browser, string _topic, string _id, bool _result)
        {
            PostMessage(_browser, _topic, JsonConvert.SerializeObject(new { id = _id, result = _result }));
        }
    }
}
