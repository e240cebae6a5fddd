/*
 * Holds one event-log record (node address, type, category, priority, timestamp, name and detail
 * text) and can render it as an XML fragment. TeltaNexLog builds these records for every kind of
 * log call. Its InsertRow writes the fields into the Events table, and it passes the whole object
 * to NewLogEvent subscribers. Xml builds an Event element whose attributes carry the fields, with
 * the detail text in a child Details element. It returns only that element's markup, with no XML
 * declaration.
 */
namespace TELTANEX.VALRIBEX.Networking
{
    using System;
    using System.Xml;

    public class LogEntry
    {
        private ushort _Node;
        private logType _Type;
        private logCategory _Category;
        private logPriority _Priority;
        private string _EventName;
        private string _EventDetail;
        private DateTime _DateTime;

        public LogEntry()
        {
        }

        /// <summary>
        /// Copies each argument into its field unchanged. No field is validated or truncated here;
        /// InsertRow later cuts the name to 50 characters.
        /// </summary>
        public LogEntry(ushort node, logType type, logCategory cat, logPriority pri, DateTime dt, string eventName, string eventDetail)
        {
            this._Node = node;
            this._Type = type;
            this._Category = cat;
            this._Priority = pri;
            this._EventName = eventName;
            this._EventDetail = eventDetail;
            this._DateTime = dt;
        }

        /// <summary>
        /// Builds the element inside a scratch XmlDocument but never appends it to that document,
        /// because OuterXml of a detached element is enough. Example: node 3, Error, Device, High
        /// with detail "x" gives an Event element with attributes DateTime, Address="3",
        /// Type="Error", Category="Device", Priority="High", Name, and a child Details element
        /// containing x.
        /// </summary>
        public string Xml()
        {
            XmlDocument document = new XmlDocument();
            XmlElement element = document.CreateElement("Event");
            string name = "DateTime";
            DateTime time = this._DateTime;
            // DateTime.ToString() with no format uses the current culture, so this attribute's
            // text differs between machines. It does not match the fixed yyyy-MM-dd layout that
            // InsertRow stores.
            element.SetAttribute(name, time.ToString());
            element.SetAttribute("Address", this._Node.ToString());
            // Enum values are written by their member names, the same text InsertRow stores in the
            // Type, Category and Priority columns.
            element.SetAttribute("Type", this._Type.ToString());
            element.SetAttribute("Category", this._Category.ToString());
            element.SetAttribute("Priority", this._Priority.ToString());
            element.SetAttribute("Name", this._EventName);
            XmlElement node = document.CreateElement("Details");
            // Setting InnerText stores the text as a text node, so characters such as < and & in
            // the detail are escaped in the output rather than read as markup.
            node.InnerText = this._EventDetail;
            element.AppendChild(node);
            return element.OuterXml;
        }

        public ushort Node
        {
            get
            {
                return this._Node;
            }
            set
            {
                this._Node = value;
            }
        }

        public logType Type
        {
            get
            {
                return this._Type;
            }
            set
            {
                this._Type = value;
            }
        }

        public logCategory Category
        {
            get
            {
                return this._Category;
            }
            set
            {
                this._Category = value;
            }
        }

        public logPriority Priority
        {
            get
            {
                return this._Priority;
            }
            set
            {
                this._Priority = value;
            }
        }

        public string EventName
        {
            get
            {
                return this._EventName;
            }
            set
            {
                this._EventName = value;
            }
        }

        public string EventDetail
        {
            get
            {
                return this._EventDetail;
            }
            set
            {
                this._EventDetail = value;
            }
        }

        public DateTime DateTime
        {
            get
            {
                return this._DateTime;
            }
            set
            {
                this._DateTime = value;
            }
        }
    }
}
