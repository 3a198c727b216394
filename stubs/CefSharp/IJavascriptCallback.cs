// Stand-in for CefSharp, the Chromium browser that hosts the page and calls SQLitePlugin;
// it is not served here and runs only on Windows. Only the members lanrilin calls.
using System;
using System.Threading.Tasks;

namespace CefSharp
{
    public interface IJavascriptCallback : IDisposable
    {
        Task<JavascriptResponse> ExecuteAsync(params object[] parms);
    }

    public class JavascriptResponse
    {
    }
}
