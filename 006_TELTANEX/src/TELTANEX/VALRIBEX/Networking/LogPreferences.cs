/*
 * Holds the settings object that TeltaNexLog consults while it logs. Disable stops Log from
 * recording anything. GrowthType and MaxSize decide when the database file is archived and
 * recreated. DelayedUpdate and DelayTime decide whether LogChanged is raised right away or later
 * by a background thread that batches changes. FireNewLogEvent controls the per-entry NewLogEvent
 * callback. The email, SMTP, credential, IM, system-log and diagnostics settings are only stored
 * and returned here. Assigning a new instance to TeltaNexLog.Preferences stops the logger and
 * starts it again, so the new GrowthType and DelayedUpdate values take effect.
 */
namespace TELTANEX.VALRIBEX.Networking
{
    public class LogPreferences
    {
        /// <summary>
        /// When true, TeltaNexLog.Log returns before writing or raising any event.
        /// TeltaNexLog.Catastrophic writes its entry anyway, because it calls InsertRow directly.
        /// </summary>
        private bool _Disable;
        private bool _SendEmail;
        private string _SMTPserver = "";
        private string _EmailAddress = "";
        /// <summary>
        /// The default email filter is error entries only.
        /// </summary>
        private bool _EmailSendTypeError = true;
        private bool _EmailSendTypeWarning = false;
        private bool _EmailSendTypeInfo = false;
        /// <summary>
        /// By default only high-priority entries pass the email priority filter.
        /// </summary>
        private bool _EmailSendPriorityHigh = true;
        private bool _EmailSendPriorityMedium = false;
        private bool _EmailSendPriorityLow = false;
        /// <summary>
        /// By default all three categories pass the email filter.
        /// </summary>
        private bool _EmailSendCategoryDevice = true;
        private bool _EmailSendCategoryProtocol = true;
        private bool _EmailSendCategoryApplication = true;
        private bool _UseAdvancedOptions = false;
        /// <summary>
        /// Defaults to 25, the standard SMTP port.
        /// </summary>
        private ushort _ServerPort = 25;
        private string _UserName = "";
        /// <summary>
        /// Kept as plain text in memory, like the user name.
        /// </summary>
        private string _Password = "";
        private bool _SendIM = false;
        /// <summary>
        /// Starts at the zero value of eLogGrowthType. TeltaNexLog acts only on NewAtStart and
        /// NewAtMax; any other value skips its clear-on-start handling.
        /// </summary>
        private eLogGrowthType _GrowthType;
        /// <summary>
        /// Defaults to 1000 (0x3e8). With NewAtMax, TruncateDB archives the file once the row count
        /// is above this value, and InsertRow does the same once a new row's Sequence number is
        /// above it. A count equal to 1000 is kept.
        /// </summary>
        private int _MaxSize = 0x3e8;
        private bool _CopyToSystemLog = false;
        private bool _EnableDiagnostics = false;
        /// <summary>
        /// When true, Start launches the logger thread, and each write only raises a pending
        /// counter instead of raising LogChanged at once. Changing it takes effect only on the next
        /// Start.
        /// </summary>
        private bool _DelayedUpdate = true;
        /// <summary>
        /// When false, InsertRow skips the NewLogEvent callback; the row is still written.
        /// </summary>
        private bool _FireNewLogEvent = true;
        /// <summary>
        /// Milliseconds the logger thread sleeps between checks of the pending counter. Start
        /// copies it, so a change applies only after the next Start.
        /// </summary>
        private int _DelayTime = 500;

        public bool Disable
        {
            get
            {
                return this._Disable;
            }
            set
            {
                this._Disable = value;
            }
        }

        public bool SendEmail
        {
            get
            {
                return this._SendEmail;
            }
            set
            {
                this._SendEmail = value;
            }
        }

        public string SMTPserver
        {
            get
            {
                return this._SMTPserver;
            }
            set
            {
                this._SMTPserver = value;
            }
        }

        public string EmailAddress
        {
            get
            {
                return this._EmailAddress;
            }
            set
            {
                this._EmailAddress = value;
            }
        }

        public bool EmailSendTypeError
        {
            get
            {
                return this._EmailSendTypeError;
            }
            set
            {
                this._EmailSendTypeError = value;
            }
        }

        public bool EmailSendTypeWarning
        {
            get
            {
                return this._EmailSendTypeWarning;
            }
            set
            {
                this._EmailSendTypeWarning = value;
            }
        }

        public bool EmailSendTypeInfo
        {
            get
            {
                return this._EmailSendTypeInfo;
            }
            set
            {
                this._EmailSendTypeInfo = value;
            }
        }

        public bool EmailSendPriorityHigh
        {
            get
            {
                return this._EmailSendPriorityHigh;
            }
            set
            {
                this._EmailSendPriorityHigh = value;
            }
        }

        public bool EmailSendPriorityMedium
        {
            get
            {
                return this._EmailSendPriorityMedium;
            }
            set
            {
                this._EmailSendPriorityMedium = value;
            }
        }

        public bool EmailSendPriorityLow
        {
            get
            {
                return this._EmailSendPriorityLow;
            }
            set
            {
                this._EmailSendPriorityLow = value;
            }
        }

        public bool EmailSendCategoryDevice
        {
            get
            {
                return this._EmailSendCategoryDevice;
            }
            set
            {
                this._EmailSendCategoryDevice = value;
            }
        }

        public bool EmailSendCategoryProtocol
        {
            get
            {
                return this._EmailSendCategoryProtocol;
            }
            set
            {
                this._EmailSendCategoryProtocol = value;
            }
        }

        public bool EmailSendCategoryApplication
        {
            get
            {
                return this._EmailSendCategoryApplication;
            }
            set
            {
                this._EmailSendCategoryApplication = value;
            }
        }

        public bool UseAdvancedOptions
        {
            get
            {
                return this._UseAdvancedOptions;
            }
            set
            {
                this._UseAdvancedOptions = value;
            }
        }

        public ushort ServerPort
        {
            get
            {
                return this._ServerPort;
            }
            set
            {
                this._ServerPort = value;
            }
        }

        public string UserName
        {
            get
            {
                return this._UserName;
            }
            set
            {
                this._UserName = value;
            }
        }

        public string Password
        {
            get
            {
                return this._Password;
            }
            set
            {
                this._Password = value;
            }
        }

        public bool SendIM
        {
            get
            {
                return this._SendIM;
            }
            set
            {
                this._SendIM = value;
            }
        }

        public eLogGrowthType GrowthType
        {
            get
            {
                return this._GrowthType;
            }
            set
            {
                this._GrowthType = value;
            }
        }

        public int MaxSize
        {
            get
            {
                return this._MaxSize;
            }
            set
            {
                this._MaxSize = value;
            }
        }

        public bool CopyToSystemLog
        {
            get
            {
                return this._CopyToSystemLog;
            }
            set
            {
                this._CopyToSystemLog = value;
            }
        }

        public bool EnableDiagnostics
        {
            get
            {
                return this._EnableDiagnostics;
            }
            set
            {
                this._EnableDiagnostics = value;
            }
        }

        public bool DelayedUpdate
        {
            get
            {
                return this._DelayedUpdate;
            }
            set
            {
                this._DelayedUpdate = value;
            }
        }

        public bool FireNewLogEvent
        {
            get
            {
                return this._FireNewLogEvent;
            }
            set
            {
                this._FireNewLogEvent = value;
            }
        }

        public int DelayTime
        {
            get
            {
                return this._DelayTime;
            }
            set
            {
                this._DelayTime = value;
            }
        }
    }
}
