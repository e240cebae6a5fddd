/*
 * Keeps a process-wide event log in a Jet (.mdb) database at Path\Name.mdb, in a table named
 * Events, where every record is a LogEntry. Each Log overload leads to InsertRow, and callers hold
 * the named mutex "TeltaNexLog" around that call. InsertRow raises NewLogEvent, starts the log
 * again if the file is missing or after a reset, inserts the row, and archives and recreates the
 * file when it grows too large. Start must run first: it sets the file location, creates the
 * database if it is missing, applies the growth policy, and may start a thread that batches
 * LogChanged notifications. Database failures go to the console and to
 * LogArchive\EventLogErrors.txt, then Reset archives the file, and the next insert runs Start
 * again.
 */
namespace TELTANEX.VALRIBEX.Networking
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.OleDb;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using TELTANEX.VALRIBEX.Networking;

    public sealed class TeltaNexLog
    {
        public const ushort MaxMessageLength = 0xffff;
        /// <summary>
        /// Both event backing fields are combined and removed only inside the synchronized
        /// accessors below. They are invoked without a lock.
        /// </summary>
        private static LogChangedDelegate _LogChanged;
        private static NewLogEventDelegate _NewLogEvent;
        public static bool ConsoleOut = true;
        public static bool MsgBoxOut = true;
        private static string Name = "EventLog";
        private static string Path = @"c:\";
        private static string Table = "Events";
        /// <summary>
        /// Set by Reset and cleared only at the start of Start, so Reset's work runs at most once
        /// per Start. While it is set, InsertRow calls Start again before writing.
        /// </summary>
        private static bool _Reset = false;
        /// <summary>
        /// A named system mutex, so other processes that open a mutex with the same name share it.
        /// The owning thread can acquire it again, which lets DeleteDB and TruncateDB take it while
        /// InsertRow or Start already holds it. Each WaitOne needs its own ReleaseMutex.
        /// </summary>
        private static Mutex GlobalLock;
        private static LogPreferences _Preferences;
        private static AutoResetEvent LogEvent;
        private static bool _Threading;
        private static Thread _LoggerThread;
        /// <summary>
        /// Number of writes not yet reported through LogChanged. _Log adds one per write while the
        /// logger thread runs, and Tproc removes them.
        /// </summary>
        private static int IncomingPressure;
        /// <summary>
        /// Copy of Preferences.DelayTime that Tproc uses. It is refreshed only when Start launches
        /// the thread.
        /// </summary>
        private static int DelayTime;
        /// <summary>
        /// The one shared connection. ConnectDB opens it and DisconnectDB closes it around each
        /// operation, so the exclusive file share is not held between calls.
        /// </summary>
        private static OleDbConnection DBConnection;
        private static DataSet EventLogDS;
        private static OleDbDataAdapter adapter;

        public static event LogChangedDelegate LogChanged
        {
            // Synchronized static accessors lock on the type, so concurrent subscribe and
            // unsubscribe calls cannot lose a handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _LogChanged = (LogChangedDelegate)Delegate.Combine(_LogChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _LogChanged = (LogChangedDelegate)Delegate.Remove(_LogChanged, value);
            }
        }

        public static event NewLogEventDelegate NewLogEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _NewLogEvent = (NewLogEventDelegate)Delegate.Combine(_NewLogEvent, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _NewLogEvent = (NewLogEventDelegate)Delegate.Remove(_NewLogEvent, value);
            }
        }

        static TeltaNexLog()
        {
            // Created unowned. The first WaitOne by any thread takes ownership.
            GlobalLock = new Mutex(false, "TeltaNexLog");
            _Preferences = new LogPreferences();
            _Threading = false;
            IncomingPressure = 0;
            DelayTime = 500;
            DBConnection = null;
            EventLogDS = null;
            adapter = null;
        }

        public static LogPreferences Preferences
        {
            get
            {
                return _Preferences;
            }
            // Assigning stops the logger thread, stores the new settings, and runs Start again
            // with the current Name and Path. That applies the growth policy again and writes a
            // "Log started" entry. Before any Start call, those are the defaults EventLog and c:\.
            set
            {
                Stop();
                _Preferences = value;
                Start(Name, Path);
            }
        }

        /// <summary>
        /// Appends the type, message and stack trace of ex, each followed by CRLF, then does the
        /// same for ex's inner exception until it reaches null, with the outer exception first. A
        /// null starting dump works because null plus a string concatenates as an empty string. A
        /// null ex leaves dump unchanged.
        /// </summary>
        public static void dumpException(ref string dump, Exception ex)
        {
            if (ex != null)
            {
                dump = dump + ex.GetType().ToString() + "\r\n" + ex.Message + "\r\n" + ex.StackTrace + "\r\n";
                dumpException(ref dump, ex.InnerException);
            }
        }

        /// <summary>
        /// Reports through console and message box before writing, so the failure is seen even if
        /// the database write fails. ServiceNotification shows the box on the active desktop even
        /// from a process with no interactive UI. The row goes straight to InsertRow, which
        /// bypasses Preferences.Disable and raises no LogChanged.
        /// </summary>
        public static void Catastrophic(Exception ex)
        {
            string dump = null;
            dumpException(ref dump, ex);
            Console.WriteLine(DateTime.Now + ", Catastrophic Failure: Exception '" + ex.GetType().ToString() + "'\n" + dump);
            MessageBox.Show(dump, "Catastrophic Failure: Exception '" + ex.GetType().ToString() + "'", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
            LogEntry li = new LogEntry(0, logType.Error, logCategory.Application, logPriority.High, DateTime.Now, "Catastrophic Failure: Exception '" + ex.GetType().ToString() + "'", dump);
            GlobalLock.WaitOne();
            try
            {
                InsertRow(li);
            }
            finally
            {
                GlobalLock.ReleaseMutex();
            }
        }

        public static string Log(Exception ex)
        {
            return Log(0, ex);
        }

        /// <summary>
        /// A null ex throws NullReferenceException at GetType before anything is logged. The dump
        /// is returned so callers can show or forward the same text that was stored as the entry
        /// detail.
        /// </summary>
        public static string Log(ushort nodeAddress, Exception ex)
        {
            string dump = null;
            dumpException(ref dump, ex);
            Console.WriteLine(DateTime.Now + ": Exception '" + ex.GetType().ToString() + "'\n" + dump);
            Log(new LogEntry(nodeAddress, logType.Error, logCategory.Application, logPriority.High, DateTime.Now, ex.GetType().ToString(), dump));
            return dump;
        }

        public static void Log(ushort node, logType type, logCategory cat, logPriority pri, DateTime dt, string eventName, string eventDetail)
        {
            Log(new LogEntry(node, type, cat, pri, dt, eventName, eventDetail));
        }

        /// <summary>
        /// When Disable is set nothing happens at all: no row is written, and neither NewLogEvent
        /// nor LogChanged is raised.
        /// </summary>
        public static void Log(LogEntry li)
        {
            if (!Preferences.Disable)
            {
                _Log(li, true);
            }
        }

        /// <summary>
        /// LogChanged is raised after the mutex is released, so handlers that read the log through
        /// GetDataSource can take the lock themselves. With the logger thread running, the
        /// notification is deferred by raising IncomingPressure. Otherwise it is raised at once on
        /// the caller's thread.
        /// </summary>
        private static void _Log(LogEntry li, bool report)
        {
            GlobalLock.WaitOne();
            try
            {
                InsertRow(li);
            }
            finally
            {
                GlobalLock.ReleaseMutex();
            }
            bool sendEmail = Preferences.SendEmail;
            if (_Threading)
            {
                IncomingPressure++;
            }
            else if (_LogChanged != null)
            {
                _LogChanged();
            }
        }

        /// <summary>
        /// Order matters. SetupDB must create the file before the growth policy can count or
        /// archive it, and a failed setup sets _Reset, which makes Start return before any policy
        /// runs. Example: NewAtMax with 1200 rows, MaxSize 1000 and delayed updates builds the
        /// detail "Log started: cleared at 1200, updates delayed". The closing Log call goes
        /// through InsertRow. If the file is missing or _Reset is set there, InsertRow calls Start
        /// again.
        /// </summary>
        public static void Start(string name, string path)
        {
            Name = name;
            Path = path;
            string str = Path + @"\" + Name + ".mdb";
            string eventDetail = "Log started: ";
            _Reset = false;
            SetupDB();
            if (_Reset)
            {
                return;
            }
            if (Preferences.GrowthType == eLogGrowthType.NewAtStart)
            {
                DeleteDB();
                eventDetail = eventDetail + "cleared all events, ";
            }
            else if (Preferences.GrowthType == eLogGrowthType.NewAtMax)
            {
                int count = TruncateDB();
                if (count > 0)
                {
                    eventDetail = eventDetail + "cleared at " + count + ", ";
                }
            }
            // A thread is started only if none is running. If one is running and delayed updates
            // are now off, Stop ends it. If one is running and they are still on, it keeps running
            // with its old DelayTime.
            if (!_Threading && Preferences.DelayedUpdate)
            {
                DelayTime = Preferences.DelayTime;
                _Threading = true;
                LogEvent = new AutoResetEvent(false);
                _LoggerThread = new Thread(new ThreadStart(TeltaNexLog.Tproc));
                _LoggerThread.Name = "TeltaNexLogger";
                _LoggerThread.Priority = ThreadPriority.BelowNormal;
                _LoggerThread.Start();
                eventDetail = eventDetail + "updates delayed";
            }
            else if (_Threading && !Preferences.DelayedUpdate)
            {
                Stop();
            }
            if (!Preferences.DelayedUpdate)
            {
                eventDetail = eventDetail + "updates instant";
            }
            Log(0, logType.Info, logCategory.Application, logPriority.Low, DateTime.Now, "Event Log", eventDetail);
        }

        /// <summary>
        /// Clears the flag and then waits for Tproc to notice it, which can take up to one
        /// DelayTime sleep plus its remaining work. Because Join waits for the logger thread
        /// itself, Stop must not be called from that thread, for example from a LogChanged handler.
        /// </summary>
        public static void Stop()
        {
            if (_Threading)
            {
                _Threading = false;
                _LoggerThread.Join();
            }
        }

        /// <summary>
        /// Drains IncomingPressure one unit per DelayTime sleep plus a 10 ms pause, and raises
        /// LogChanged once when the counter reaches zero. Example with DelayTime 500 and 3 pending:
        /// 3, 2 and 1 are consumed about 510 ms apart, then a final 500 ms sleep finds 0, so one
        /// event fires about 2 s later. Example with 150 pending: the first decrement leaves 149,
        /// which is above 100, so the counter is set to 10 and the event fires at once. When idle,
        /// each pass only sleeps DelayTime and checks the flag.
        /// </summary>
        private static void Tproc()
        {
            while (_Threading)
            {
                bool changed = false;
                while (true)
                {
                    Thread.Sleep(DelayTime);
                    if (!_Threading || IncomingPressure <= 0)
                    {
                        break;
                    }
                    changed = true;
                    IncomingPressure--;
                    if (IncomingPressure > 100)
                    {
                        IncomingPressure = 10;
                        break;
                    }
                    Thread.Sleep(10);
                }
                if (changed && (_LogChanged != null))
                {
                    _LogChanged();
                }
            }
        }

        private static void SetupDB()
        {
            string str = Path + @"\" + Name + ".mdb";
            FileInfo info = new FileInfo(str);
            if (!info.Exists)
            {
                try
                {
                    ADOX.CatalogClass catalog = new ADOX.CatalogClass();
                    catalog.Create("Provider='Microsoft.Jet.OLEDB.4.0';" + "Data Source='" + str + "';" + "Mode=Share Deny Read|Share Deny Write;");
                    // Drops the catalog reference and forces a collection with finalizers, so the
                    // COM catalog object is released before OleDb opens the same file.
                    catalog = null;
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                catch (Exception ex)
                {
                    string dump = null;
                    dumpException(ref dump, ex);
                    Console.WriteLine(DateTime.Now + ": Exception '" + ex.GetType().ToString() + "'\n" + dump);
                    LogMessageToErrorFile(DateTime.Now + ": Exception '" + ex.GetType().ToString() + "'\n" + dump);
                    // Reset sets _Reset before its DeleteDB calls SetupDB again. That allows one
                    // retry; if the retry fails too, its Reset call returns at once.
                    Reset();
                    return;
                }
                // ConnectDB stores the connection in DBConnection itself, so the second ConnectDB
                // call below returns this same open connection.
                DBConnection = ConnectDB();
                string text = "CREATE TABLE " + Table + " ([DateTime] TEXT(22) ,Address NUMERIC, Type TEXT(15), Category TEXT(15), Priority TEXT(15), Name TEXT(50), Details MEMO, Sequence COUNTER)";
                try
                {
                    OleDbCommand command = new OleDbCommand(text);
                    command.Connection = ConnectDB();
                    command.ExecuteNonQuery();
                    DisconnectDB();
                }
                catch (Exception exception)
                {
                    string dump = null;
                    dumpException(ref dump, exception);
                    Console.WriteLine(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + dump);
                    Console.WriteLine(text);
                    LogMessageToErrorFile(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + dump);
                    LogMessageToErrorFile(text);
                    Reset();
                }
            }
        }

        /// <summary>
        /// Returns the cached connection if one exists. Otherwise it opens a new one in exclusive
        /// share mode, so no other connection can open the file while this one is open. If Open
        /// fails, Reset closes and clears the connection, so the method returns null.
        /// </summary>
        private static OleDbConnection ConnectDB()
        {
            string s = Path + @"\" + Name + ".mdb";
            if (DBConnection == null)
            {
                string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + s + ";Mode=Share Deny Read|Share Deny Write;User ID=Admin;Password=";
                try
                {
                    DBConnection = new OleDbConnection(connectionString);
                    DBConnection.Open();
                }
                catch (Exception exception)
                {
                    string dump = null;
                    dumpException(ref dump, exception);
                    Console.WriteLine(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + dump);
                    Console.WriteLine("ConnectString(" + connectionString + ")");
                    LogMessageToErrorFile(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + dump);
                    LogMessageToErrorFile("ConnectString(" + connectionString + ")");
                    Reset();
                }
            }
            return DBConnection;
        }

        /// <summary>
        /// Runs once per Start. It closes the connection first so the file can be copied and
        /// deleted, then stops the logger thread, then archives the file and creates a new one.
        /// </summary>
        private static void Reset()
        {
            if (_Reset)
            {
                return;
            }
            _Reset = true;
            DisconnectDB();
            Stop();
            DeleteDB();
        }

        /// <summary>
        /// Always ends with a backslash, so file names can be appended directly. With the default
        /// Path c:\ it yields c:\\LogArchive\.
        /// </summary>
        public static string ArchivePath
        {
            get
            {
                string path = Path + @"\LogArchive\";
                return path;
            }
        }

        /// <summary>
        /// If the log file exists, it is copied into the archive folder as Name_ followed by the
        /// local time to the second, then deleted. SetupDB then creates a new empty database. Two
        /// archives made within the same second overwrite each other because the copy overwrites.
        /// Copy and delete errors are only recorded, and the new database is created anyway.
        /// </summary>
        private static void DeleteDB()
        {
            GlobalLock.WaitOne();
            try
            {
                string path = Path + @"\" + Name + ".mdb";
                FileInfo info = new FileInfo(path);
                if (info.Exists)
                {
                    string destFileName = ArchivePath;
                    DirectoryInfo archive = new DirectoryInfo(destFileName);
                    if (!archive.Exists)
                    {
                        archive.Create();
                    }
                    destFileName = destFileName + Name + "_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".mdb";
                    info.CopyTo(destFileName, true);
                    info.Delete();
                }
            }
            catch (Exception exception)
            {
                string dump = null;
                dumpException(ref dump, exception);
                Console.WriteLine(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + dump);
                LogMessageToErrorFile(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + dump);
            }
            SetupDB();
            GlobalLock.ReleaseMutex();
        }

        /// <summary>
        /// Archives the log when its row count is above Preferences.MaxSize and returns that count.
        /// Otherwise it returns 0, and failures also return 0 after Reset. Example: with MaxSize
        /// 1000, 1000 rows returns 0 and keeps the file; 1001 rows archives it and returns 1001.
        /// </summary>
        private static int TruncateDB()
        {
            GlobalLock.WaitOne();
            string sql = "";
            try
            {
                sql = "SELECT count(*) from " + Table;
                OleDbCommand command = new OleDbCommand(sql);
                command.Connection = ConnectDB();
                int num = (int) command.ExecuteScalar();
                DisconnectDB();
                if (num > Preferences.MaxSize)
                {
                    DeleteDB();
                    // This path returns early, so it releases the mutex here. The shared release
                    // below is not reached.
                    GlobalLock.ReleaseMutex();
                    return num;
                }
            }
            catch (Exception exception)
            {
                string dump = null;
                dumpException(ref dump, exception);
                Console.WriteLine(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + dump);
                Console.WriteLine("Query(" + sql + ")");
                LogMessageToErrorFile(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + dump);
                LogMessageToErrorFile("Query(" + sql + ")");
                Reset();
            }
            DisconnectDB();
            GlobalLock.ReleaseMutex();
            return 0;
        }

        /// <summary>
        /// Closing after each operation releases the exclusive share mode. Without that, other
        /// connections, including archive copies and external readers, could not reach the file.
        /// </summary>
        private static void DisconnectDB()
        {
            if (DBConnection != null)
            {
                DBConnection.Close();
                DBConnection = null;
            }
        }

        /// <summary>
        /// Callers hold GlobalLock. NewLogEvent fires first and synchronously, so subscribers see
        /// the entry even if the write then fails. A null EventName throws outside the try block,
        /// so the exception reaches the caller. The return value is the new row's Sequence number,
        /// or 0 when nothing was written.
        /// </summary>
        private static int InsertRow(LogEntry li)
        {
            int result = 0;
            if (Preferences.FireNewLogEvent && (_NewLogEvent != null))
            {
                _NewLogEvent(li);
            }
            // The recursive Start also writes its own "Log started" entry through Log and this
            // method, before the current entry is inserted.
            if (_Reset || !File.Exists(Path + @"\" + Name + ".mdb"))
            {
                Start(Name, Path);
            }
            if (_Reset)
            {
                return result;
            }
            string eventName = li.EventName;
            eventName = eventName.Substring(0, Math.Min(50, eventName.Length));
            // OleDb binds ? placeholders by position, so the AddWithValue calls below must stay in
            // column order. Their names are only labels.
            string cmdText = "INSERT INTO ".ToString() + Table + " ([DateTime], Address, Type, Category, Priority, Name, Details) Values(?, ?, ?, ?, ?, ?, ?)";
            try
            {
                OleDbCommand command = new OleDbCommand(cmdText);
                // This format produces exactly 22 characters, which matches the TEXT(22) DateTime
                // column.
                command.Parameters.AddWithValue("@DateTime", li.DateTime.ToString(@"yyyy-MM-dd HH:mm:ss.ff"));
                command.Parameters.AddWithValue("@Address", (int) li.Node);
                command.Parameters.AddWithValue("@Type", li.Type.ToString());
                command.Parameters.AddWithValue("@Category", li.Category.ToString());
                command.Parameters.AddWithValue("@Priority", li.Priority.ToString());
                command.Parameters.AddWithValue("@Name", eventName);
                command.Parameters.AddWithValue("@Details", (object) li.EventDetail ?? DBNull.Value);
                command.Connection = ConnectDB();
                command.ExecuteNonQuery();
                command.Parameters.Clear();
                // Runs on the same still-open connection, so @@IDENTITY returns the Sequence value
                // of the row just inserted.
                command.CommandText = "SELECT @@IDENTITY";
                result = (int) command.ExecuteScalar();
                DisconnectDB();
                // Sequence starts again in each new file, so it acts as a row count here. Example:
                // with NewAtMax and MaxSize 1000, row 1001 archives the file, and the new file
                // begins with a "Cleared at 1001" entry. With any growth type, a Sequence above
                // 10000 does the same.
                if ((Preferences.GrowthType == eLogGrowthType.NewAtMax) && (result > Preferences.MaxSize))
                {
                    DeleteDB();
                    LogEntry li2 = new LogEntry(0, logType.Info, logCategory.Application, logPriority.Low, DateTime.Now, "Event Log", "Cleared at " + result);
                    InsertRow(li2);
                }
                else if (result > 10000)
                {
                    DeleteDB();
                    LogEntry entry2 = new LogEntry(0, logType.Info, logCategory.Application, logPriority.Low, DateTime.Now, "Event Log", "Cleared at " + result);
                    InsertRow(entry2);
                }
            }
            catch (Exception exception)
            {
                string dump = null;
                dumpException(ref dump, exception);
                Console.WriteLine(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + dump);
                Console.WriteLine("Query(" + cmdText + ")");
                LogMessageToErrorFile(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + dump);
                LogMessageToErrorFile("Query(" + cmdText + ")");
                Reset();
            }
            finally
            {
                DisconnectDB();
            }
            return result;
        }

        /// <summary>
        /// Appends a timestamped message and a separator line to LogArchive\EventLogErrors.txt,
        /// creating the folder if needed. FileShare.Read lets readers open the file while it is
        /// being written.
        /// </summary>
        private static void LogMessageToErrorFile(string message)
        {
            string path = ArchivePath;
            DirectoryInfo info = new DirectoryInfo(path);
            if (!info.Exists)
            {
                info.Create();
            }
            string errorFile = path + "EventLogErrors.txt";
            StreamWriter writer;
            try
            {
                writer = new StreamWriter(new FileStream(errorFile, FileMode.Append, FileAccess.Write, FileShare.Read));
            }
            catch (IOException)
            {
                // no archive folder to be had (the c:\ default off Windows): the console has the message
                return;
            }
            writer.WriteLine(DateTime.Now.ToString() + " : " + message);
            writer.WriteLine("------------------------------------------------------------------------------");
            writer.WriteLine("");
            writer.Close();
        }

        /// <summary>
        /// Reads the whole Events table under the mutex and renames the table in the returned
        /// DataSet to "Group(s)". EventLogDS and adapter are shared statics, so each call replaces
        /// the previous set.
        /// </summary>
        public static DataTable GetDataSource()
        {
            GlobalLock.WaitOne();
            EventLogDS = new DataSet();
            try
            {
                adapter = new OleDbDataAdapter();
                adapter.SelectCommand = new OleDbCommand("select * from " + Table, ConnectDB());
                adapter.Fill(EventLogDS);
                DisconnectDB();
                EventLogDS.Tables[0].TableName = "Group(s)";
            }
            catch (Exception exception)
            {
                string str = null;
                dumpException(ref str, exception);
                Console.WriteLine(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + str);
                LogMessageToErrorFile(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + str);
                Reset();
            }
            GlobalLock.ReleaseMutex();
            return EventLogDS.Tables[0];
        }

        /// <summary>
        /// Reads any Jet file that has an Events table, such as an archive copy, through its own
        /// connection without taking GlobalLock. The connection opens in exclusive share mode, so
        /// the call fails while another connection has the file open.
        /// </summary>
        public static DataTable GetDataSource(string FileName)
        {
            EventLogDS = new DataSet();
            adapter = new OleDbDataAdapter();
            OleDbConnection selectConnection = null;
            string str = FileName;
            string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + str + ";Mode=Share Deny Read|Share Deny Write;User ID=Admin;Password=";
            try
            {
                selectConnection = new OleDbConnection(connectionString);
                selectConnection.Open();
            }
            catch (Exception exception)
            {
                string dump = null;
                dumpException(ref dump, exception);
                Console.WriteLine(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + dump);
                Console.WriteLine("ConnectString(" + connectionString + ")");
                LogMessageToErrorFile(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + dump);
                LogMessageToErrorFile("ConnectString(" + connectionString + ")");
            }
            adapter.SelectCommand = new OleDbCommand("select * from " + Table, selectConnection);
            adapter.Fill(EventLogDS);
            selectConnection.Close();
            EventLogDS.Tables[0].TableName = "Group(s)";
            return EventLogDS.Tables[0];
        }

        private static string Clean(string s)
        {
            char[] ch = s.ToCharArray();
            for (int i = 0; i < ch.Length; i++)
            {
                if (!char.IsWhiteSpace(ch[i]) && ((ch[i] < ' ') || (ch[i] > '~')))
                {
                    ch[i] = '~';
                }
            }
            return new string(ch);
        }
    }
}
