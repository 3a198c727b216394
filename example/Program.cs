// Stands in for the browser page that hosts SQLitePlugin in CefSharp: it calls the plug-in's methods
// by name with a success and an error callback, as the page's JavaScript does. It also runs a label
// model through PrintCore's 40x30 preset.
using System;
using System.Threading.Tasks;
using CefSharp;
using lanrilin.Browser;
using Newtonsoft.Json;
using PrintCore;

class Program
{
    class PrintingCallback : IJavascriptCallback
    {
        readonly string name;

        public PrintingCallback(string name)
        {
            this.name = name;
        }

        public Task<JavascriptResponse> ExecuteAsync(params object[] parms)
        {
            Console.WriteLine(name + ": " + string.Join(", ", parms));
            return Task.FromResult(new JavascriptResponse());
        }

        public void Dispose() { }
    }

    static void Main(string[] args)
    {
        if (args[0] == "label")
        {
            PrintLabelModel model = JsonConvert.DeserializeObject<PrintLabelModel>(args[1]);
            model.setModel_40();
            Console.WriteLine(JsonConvert.SerializeObject(model));
            return;
        }
        SQLitePlugin plugin = new SQLitePlugin();
        plugin.OpenDatabase(args[0]);
        System.Reflection.MethodInfo method = typeof(SQLitePlugin).GetMethod(args[1]);
        Task task = (Task)method.Invoke(plugin, new object[] { args[2], new PrintingCallback("success"), new PrintingCallback("error") });
        try
        {
            task.Wait();
            if (method.ReturnType == typeof(Task))
            {
                return;
            }
            Console.WriteLine("returned: " + task.GetType().GetProperty("Result").GetValue(task));
        }
        catch (AggregateException ex)
        {
            Console.WriteLine("threw: " + ex.InnerException.Message);
        }
    }
}
