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
        private static LogChangedDelegate cx;
        private static NewLogEventDelegate cy;
        public static bool ConsoleOut = true;
        public static bool MsgBoxOut = true;
        private static string Name = "EventLog";
        private static string Path = @"c:\";
        private static string Table = "Events";
        private static bool _Reset = false;
        private static Mutex GlobalLock;
        private static LogPreferences _Preferences;
        private static AutoResetEvent LogEvent;
        private static bool _Threading;
        private static Thread T;
        private static int IncomingPressure;
        private static int DelayTime;
        private static OleDbConnection DBConnection;
        private static DataSet EventLogDS;
        private static OleDbDataAdapter adapter;

        public static event LogChangedDelegate LogChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                cx = (LogChangedDelegate)Delegate.Combine(cx, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                cx = (LogChangedDelegate)Delegate.Remove(cx, value);
            }
        }

        public static event NewLogEventDelegate NewLogEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                cy = (NewLogEventDelegate)Delegate.Combine(cy, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                cy = (NewLogEventDelegate)Delegate.Remove(cy, value);
            }
        }

        static TeltaNexLog()
        {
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
            set
            {
                Stop();
                _Preferences = value;
                Start(Name, Path);
            }
        }

        public static void dumpException(ref string dump, Exception ex)
        {
            if (ex != null)
            {
                dump = dump + ex.GetType().ToString() + "\r\n" + ex.Message + "\r\n" + ex.StackTrace + "\r\n";
                dumpException(ref dump, ex.InnerException);
            }
        }

        public static void Catastrophic(Exception ex)
        {
            string dump = null;
            dumpException(ref dump, ex);
            Console.WriteLine(DateTime.Now + ", Catastrophic Failure: Exception '" + ex.GetType().ToString() + "'\n" + dump);
            MessageBox.Show(dump, "Catastrophic Failure: Exception '" + ex.GetType().ToString() + "'", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
            LogEntry li = new LogEntry(0, logType.Error, logCategory.Application, logPriority.High, DateTime.Now, "Catastrophic Failure: Exception '" + ex.GetType().ToString() + "'", dump);
            GlobalLock.WaitOne();
            InsertRow(li);
            GlobalLock.ReleaseMutex();
        }

        public static string Log(Exception ex)
        {
            return Log(0, ex);
        }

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

        public static void Log(LogEntry li)
        {
            if (!Preferences.Disable)
            {
                _Log(li, true);
            }
        }

        private static void _Log(LogEntry li, bool report)
        {
            GlobalLock.WaitOne();
            InsertRow(li);
            GlobalLock.ReleaseMutex();
            bool sendEmail = Preferences.SendEmail;
            if (_Threading)
            {
                IncomingPressure++;
            }
            else if (cx != null)
            {
                cx();
            }
        }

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
                    string[] textArray1 = new string[] { eventDetail, "cleared at ", count.ToString(), ", " };
                    eventDetail = string.Concat(textArray1);
                }
            }
            if (!_Threading && Preferences.DelayedUpdate)
            {
                DelayTime = Preferences.DelayTime;
                _Threading = true;
                LogEvent = new AutoResetEvent(false);
                T = new Thread(new ThreadStart(TeltaNexLog.Tproc));
                T.Name = "TeltaNexLogger";
                T.Priority = ThreadPriority.BelowNormal;
                T.Start();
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

        public static void Stop()
        {
            if (_Threading)
            {
                _Threading = false;
                T.Join();
            }
        }

        private static void Tproc()
        {
            while (_Threading)
            {
                bool flag = false;
                while (true)
                {
                    Thread.Sleep(DelayTime);
                    if (!_Threading || IncomingPressure <= 0)
                    {
                        break;
                    }
                    flag = true;
                    IncomingPressure--;
                    if (IncomingPressure > 100)
                    {
                        IncomingPressure = 10;
                        break;
                    }
                    Thread.Sleep(10);
                }
                if (flag && (cx != null))
                {
                    cx();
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
                    ADOX.CatalogClass class2 = new ADOX.CatalogClass();
                    class2.Create("Provider='Microsoft.Jet.OLEDB.4.0';" + "Data Source='" + str + "';" + "Mode=Share Deny Read|Share Deny Write;");
                    class2 = null;
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                catch (Exception ex)
                {
                    string dump = null;
                    dumpException(ref dump, ex);
                    Console.WriteLine(DateTime.Now + ": Exception '" + ex.GetType().ToString() + "'\n" + dump);
                    LogMessageToErrorFile(DateTime.Now + ": Exception '" + ex.GetType().ToString() + "'\n" + dump);
                    Reset();
                    return;
                }
                DBConnection = ConnectDB();
                string text = "CREATE TABLE " + Table + " ([DateTime] TEXT(22) ,Address NUMERIC, Type TEXT(15), Category TEXT(15), Priority TEXT(15), Name TEXT(50), Details MEMO, Sequence COUNTER)";
                try
                {
                    OleDbCommand command = new OleDbCommand(text);
                    command.Connection = ConnectDB();
                    command.ExecuteNonQuery();
                    DisconnectDB();
                }
                catch (Exception exception2)
                {
                    string str3 = null;
                    dumpException(ref str3, exception2);
                    Console.WriteLine(DateTime.Now + ": Exception '" + exception2.GetType().ToString() + "'\n" + str3);
                    Console.WriteLine(text);
                    LogMessageToErrorFile(DateTime.Now + ": Exception '" + exception2.GetType().ToString() + "'\n" + str3);
                    LogMessageToErrorFile(text);
                    Reset();
                }
            }
        }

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
                    string str3 = null;
                    dumpException(ref str3, exception);
                    Console.WriteLine(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + str3);
                    Console.WriteLine("ConnectString(" + connectionString + ")");
                    LogMessageToErrorFile(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + str3);
                    LogMessageToErrorFile("ConnectString(" + connectionString + ")");
                    Reset();
                }
            }
            return DBConnection;
        }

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

        public static string ArchivePath
        {
            get
            {
                string path = Path + @"\LogArchive\";
                return path;
            }
        }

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
                    DirectoryInfo info2 = new DirectoryInfo(destFileName);
                    if (!info2.Exists)
                    {
                        info2.Create();
                    }
                    string[] textArray1 = new string[] { destFileName, Name, "_", DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"), ".mdb" };
                    destFileName = string.Concat(textArray1);
                    info.CopyTo(destFileName, true);
                    info.Delete();
                }
            }
            catch (Exception exception)
            {
                string str2 = null;
                dumpException(ref str2, exception);
                Console.WriteLine(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + str2);
                LogMessageToErrorFile(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + str2);
            }
            SetupDB();
            GlobalLock.ReleaseMutex();
        }

        private static int TruncateDB()
        {
            GlobalLock.WaitOne();
            string sQL = "";
            try
            {
                sQL = "SELECT count(*) from " + Table;
                OleDbCommand command = new OleDbCommand(sQL);
                command.Connection = ConnectDB();
                int num = (int) command.ExecuteScalar();
                DisconnectDB();
                if (num > Preferences.MaxSize)
                {
                    DeleteDB();
                    GlobalLock.ReleaseMutex();
                    return num;
                }
            }
            catch (Exception exception)
            {
                string str2 = null;
                dumpException(ref str2, exception);
                Console.WriteLine(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + str2);
                Console.WriteLine("Query(" + sQL + ")");
                LogMessageToErrorFile(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + str2);
                LogMessageToErrorFile("Query(" + sQL + ")");
                Reset();
            }
            DisconnectDB();
            GlobalLock.ReleaseMutex();
            return 0;
        }

        private static void DisconnectDB()
        {
            if (DBConnection != null)
            {
                DBConnection.Close();
                DBConnection = null;
            }
        }

        private static int InsertRow(LogEntry li)
        {
            int result = 0;
            if (Preferences.FireNewLogEvent && (cy != null))
            {
                cy(li);
            }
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
            string cmdText = "INSERT INTO ".ToString() + Table + " ([DateTime], Address, Type, Category, Priority, Name, Details) Values(?, ?, ?, ?, ?, ?, ?)";
            try
            {
                OleDbCommand command = new OleDbCommand(cmdText);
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
                command.CommandText = "SELECT @@IDENTITY";
                result = (int) command.ExecuteScalar();
                DisconnectDB();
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
                string str2 = null;
                dumpException(ref str2, exception);
                Console.WriteLine(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + str2);
                Console.WriteLine("Query(" + cmdText + ")");
                LogMessageToErrorFile(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + str2);
                LogMessageToErrorFile("Query(" + cmdText + ")");
                Reset();
            }
            finally
            {
                DisconnectDB();
            }
            return result;
        }

        private static void LogMessageToErrorFile(string message)
        {
            string path = ArchivePath;
            DirectoryInfo info = new DirectoryInfo(path);
            if (!info.Exists)
            {
                info.Create();
            }
            string str2 = path + "EventLogErrors.txt";
            StreamWriter writer;
            try
            {
                writer = new StreamWriter(new FileStream(str2, FileMode.Append, FileAccess.Write, FileShare.Read));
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
                string str3 = null;
                dumpException(ref str3, exception);
                Console.WriteLine(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + str3);
                Console.WriteLine("ConnectString(" + connectionString + ")");
                LogMessageToErrorFile(DateTime.Now + ": Exception '" + exception.GetType().ToString() + "'\n" + str3);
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
