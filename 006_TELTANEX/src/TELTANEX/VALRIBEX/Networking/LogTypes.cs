/*
 * Declares the enums and delegates used for log entries and the priority codes of a device event
 * log.
 */
namespace TELTANEX.VALRIBEX.Networking
{
	public enum logType { Info = 0, Information = Info, Warning, Error, DeveloperOnly }

	public enum logCategory { All, Application, User, Protocol }

	/// <summary>
	/// Normal is another name for Medium (1), so High is 2.
	/// </summary>
	public enum logPriority { Low, Medium, Normal = Medium, High }

	public enum eLogGrowthType { NewAtStart, NewAtMax }

	public delegate void LogChangedDelegate();

	public delegate void NewLogEventDelegate(LogEntry entry);

	/// <summary>Priorities of entries in a device's event log.</summary>
	public class IQEventLogPriority
	{
		public const byte Critical    = 0;
		public const byte Warning     = 1;
		public const byte Information = 2;
	}
}
