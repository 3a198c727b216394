/*
 * Runs SQL against SQLite through SQLiteHelper and reports each outcome both through the returned
 * task and to optional CefSharp JavaScript callbacks. The single-statement and string-batch
 * methods first hand their SQL to App.ClearMemory. On success each method calls the success
 * callback with its result. On failure it builds a JSON error object, sends it to the error
 * callback and rethrows. The string-batch entry points trim their input and wrap it in a
 * one-element list for the list-based batch methods.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp;
using Newtonsoft.Json;
using lanrilin.Controls;

namespace lanrilin.Browser
{
    public class SQLitePlugin
    {
        #region 同步缓存集合操作
        /// <summary>
        /// Created once and shared by every instance; the public property returns this same lock
        /// object each time.
        /// </summary>
        static ReaderWriterLockSlim cacheLock = new ReaderWriterLockSlim();
        public static ReaderWriterLockSlim CacheLock { get { return cacheLock; } }
        #endregion

        #region SQLHelper
        //打开数据库
        public void OpenDatabase(string dbName, string password = "", int dbVersion = 3)
        {
            // Passes the password and version, default 3, unchanged to SQLiteHelper; nothing is
            // kept on this instance.
            SQLiteHelper.OpenDatabase(dbName, password, dbVersion);
        }
        //查询基础接口 返回json
        public async Task<String> ExecuteQuery(string sql, IJavascriptCallback successback = null, IJavascriptCallback errorBack = null)
        {
            // Holds "{}" until the reader returns; a throwing reader replaces it with the error
            // JSON, so the finally block always has text to log.
            string results = "{}";
          
            App.ClearMemory(sql);
            try
            {
                

                try
                {
                

                    results = SQLiteHelper.ExecuteReader(sql); //成功返回执行结果
                    if (successback != null)
                    {
                        // The using block disposes the callback right after this one call, so each
                        // JavaScript callback is invoked at most once.
                        using (successback)
                        {
                            await successback.ExecuteAsync(results);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Produces {"code":"<HResult>","message":<text>}; the HResult is quoted as a
                    // string, while JsonConvert.ToString supplies the message's quotes and
                    // escapes.
                    results = "{\"code\":\"" + ex.HResult + "\",\"message\":" + JsonConvert.ToString(ex.Message) + "}";
                    results = results.Replace("\r\n", "");
                    if (errorBack != null)
                    {

                        using (errorBack)
                        {                            

                            await errorBack.ExecuteAsync(results);
                        }
                    }

                    // The returned task still faults after JavaScript is notified, so both the
                    // error callback and the awaiting caller see the failure.
                    throw ex;
                }


            }
            finally
            {
                // Logs at most 100 characters: a 250-character result logs characters 0 to 99, and
                // a 40-character one is logged whole.
                lanrilin.Controls.Log.WriterNormalLog((results.Length > 100 ? results.Substring(0, 100) : results));
            }
            return results;
        }
        //执行sql接口
        public async Task ExecuteSql(string sql, IJavascriptCallback successback = null, IJavascriptCallback errorBack = null)
        {
            App.ClearMemory(sql);
            // Remains 0 if ExecuteNonQuery throws, so the finally block logs 0 for a failed
            // statement.
            int result = 0;
            try
            {

                try
                {
                    result = SQLiteHelper.ExecuteNonQuery(sql); //成功返回执行结果
                    if (successback != null)
                    {
                        using (successback)
                        {
                            // The affected-row count is passed to JavaScript as a plain number,
                            // not wrapped in JSON.
                            await successback.ExecuteAsync(result);
                        }
                    }
                    
                }
                catch (Exception ex)
                {
                    if (errorBack != null)
                    {
                        using (errorBack)
                        {
                            string results = "{\"code\":\"" + ex.HResult + "\",\"message\":" + JsonConvert.ToString(ex.Message) + "}";
                            results = results.Replace("\r\n", "");
                            await errorBack.ExecuteAsync(results);
                        }
                    }

                    throw ex;
                }
            }
            finally
            {
                lanrilin.Controls.Log.WriterNormalLog(Convert.ToString(result));
            }

        }
        //事务批量执行Sql
        public async Task<int> ExecuteSqlBatch_sqls(string sqls, IJavascriptCallback successback = null, IJavascriptCallback errorBack = null)
        {           
            App.ClearMemory(sqls);
            sqls = sqls.Trim();
            // Whitespace-only input counts as success with result 1 and never reaches the
            // database.
            if (string.IsNullOrEmpty(sqls))
            {
                if (successback != null)
                {
                    using (successback)
                    {
                        await successback.ExecuteAsync(1);
                    }
                }
                return 1;
            }
            if (sqls.EndsWith(";"))
            {
                // Drops only one trailing semicolon: "a;b;;" becomes "a;b;".
                sqls = sqls.Substring(0, sqls.Length - 1);
            }
            List<string> sqlList = new List<string> { sqls }; //SQLite runs the statements in turn and keeps a ';' inside quotes
            try
            {
                return await ExecuteSqlBatch(sqlList, successback, errorBack);
            }
            catch (Exception)
            {               
                throw;
            }
        }

        public async Task<int> ExecuteSqlBatchSynchronous_sqls(string sqls, IJavascriptCallback successback = null, IJavascriptCallback errorBack = null)
        {            
            App.ClearMemory(sqls);

            sqls = sqls.Trim();
            if (string.IsNullOrEmpty(sqls))
            {
                if (successback != null)
                {
                    using (successback)
                    {
                        await successback.ExecuteAsync(1);
                    }
                }
                return 1;
            }
            if (sqls.EndsWith(";"))
            {
                sqls = sqls.Substring(0, sqls.Length - 1);
            }
            List<string> sqlList = new List<string> { sqls }; //SQLite runs the statements in turn and keeps a ';' inside quotes
            try
            {
                return await ExecuteSqlBatchSynchronous(sqlList, successback, errorBack);
            }
            catch (Exception)
            {
                throw;
            }
        }

        //事务批量执行Sql
        public async Task<int> ExecuteSqlBatch(List<string> sqlList, IJavascriptCallback successback = null, IJavascriptCallback errorBack = null)
        {           

            // Null and empty lists return 1, the same value as a completed batch, so callers
            // cannot tell them apart.
            if (sqlList == null || sqlList.Count <= 0)
            {
                if (successback != null)
                {
                    using (successback)
                    {
                        await successback.ExecuteAsync(1);
                    }
                }
                return 1;
            }
            int result = 0;
          

            try
            {
                try
                {
                    // The helper's return value is ignored; success means only that no exception
                    // was thrown.
                    SQLiteHelper.ExecuteNonQueryBatch(sqlList); //成功返回执行结果
                    if (successback != null)
                    {
                        using (successback)
                        {
                            await successback.ExecuteAsync(1);
                        }
                    }

                    // Set only after the success callback returns; if that callback throws, the
                    // catch block also reports that failure to errorBack and result stays 0.
                    result = 1;
                }
                catch (Exception ex)
                {
                    if (errorBack != null)
                    {
                        using (errorBack)
                        {
                            string results = "{\"code\":\"" + ex.HResult + "\",\"message\":" + JsonConvert.ToString(ex.Message) + "}";
                            results = results.Replace("\r\n", "");
                            await errorBack.ExecuteAsync(results);

                        }
                    }

                    throw ex;
                }
            }
            finally
            {


            }
            // Reached only when nothing was thrown, so a failed batch is not logged here.
            lanrilin.Controls.Log.WriterNormalLog(Convert.ToString(result));

            return result;
        }

        //同步 事务批量执行Sql
        public async Task<int> ExecuteSqlBatchSynchronous(List<string> sqlList, IJavascriptCallback successback = null, IJavascriptCallback errorBack = null)
        {
            // Elapsed milliseconds are printed only after a successful batch.
            System.Diagnostics.Stopwatch oTime = new System.Diagnostics.Stopwatch();
            oTime.Start();
            if (sqlList == null || sqlList.Count <= 0)
            {
                if (successback != null)
                {
                    using (successback)
                    {
                        await successback.ExecuteAsync(1);
                    }
                }
                return 1;
            }
            int result = 0;

            try
            {
                try
                {
                    // With synchronous OFF, SQLite stops waiting for writes to reach disk during
                    // the batch, trading durability on power loss for speed.
                    SQLiteHelper.ExecuteNonQuery("PRAGMA synchronous = OFF;");
                    SQLiteHelper.ExecuteNonQueryBatch(sqlList); //成功返回执行结果
                    if (successback != null)
                    {
                        using (successback)
                        {
                            await successback.ExecuteAsync(1);
                        }
                    }

                    result = 1;
                    oTime.Stop();
                    System.Console.WriteLine("----------------------------------------------------运行时间：" + oTime.ElapsedMilliseconds);
                }
                catch (Exception ex)
                {
                    if (errorBack != null)
                    {
                        using (errorBack)
                        {
                            string results = "{\"code\":\"" + ex.HResult + "\",\"message\":" + JsonConvert.ToString(ex.Message) + "}";
                            results = results.Replace("\r\n", "");
                            await errorBack.ExecuteAsync(results);

                        }
                    }

                    throw ex;
                }
            }
            finally
            {
                // Runs on success and on failure, and always sets FULL rather than restoring
                // whatever setting was in place before.
                SQLiteHelper.ExecuteNonQuery("PRAGMA synchronous = FULL;");

            }
            lanrilin.Controls.Log.WriterNormalLog(Convert.ToString(result));

            return result;
        }        
        #endregion



    }
}
