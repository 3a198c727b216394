using System;
using lanrilin.Controls;

namespace lanrilin
{
    public static class App
    {
        //logs the SQL about to run, then frees memory
        public static void ClearMemory(string sql)
        {
            Log.WriterNormalLog(sql);
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
