// Stand-in for DevExpress XtraScheduler (the non-UI half of the scheduler): recurrence rules and
// appointments. Nothing here names a WPF type, so it loads under Mono. RecurrenceInfo keeps the
// rule the task editor sets and writes it to / reads it from an XML string.
using System;
using System.Xml;
using System.Xml.Linq;

namespace DevExpress.XtraScheduler
{
    public enum RecurrenceType
    {
        Daily,
        Weekly,
        Monthly,
        Yearly
    }

    public enum RecurrenceRange
    {
        NoEndDate,
        OccurrenceCount,
        EndByDate
    }

    [Flags]
    public enum WeekDays
    {
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64,
        WeekendDays = Sunday | Saturday,
        WorkDays = Monday | Tuesday | Wednesday | Thursday | Friday,
        EveryDay = WeekendDays | WorkDays
    }

    public enum WeekOfMonth
    {
        None,
        First,
        Second,
        Third,
        Fourth,
        Last
    }

    public enum AppointmentType
    {
        Normal,
        Pattern,
        Occurrence,
        ChangedOccurrence,
        DeletedOccurrence
    }

    public enum AppointmentStatusType
    {
        Free,
        Tentative,
        Busy,
        OutOfOffice,
        WorkingElsewhere,
        Custom
    }

    /// <summary>
    /// A recurrence rule. ToXml writes every property as an attribute of one element; FromXml reads
    /// them back, keeping the current value of any attribute that is absent (all of them for a null
    /// or empty string).
    /// </summary>
    public class RecurrenceInfo
    {
        public RecurrenceInfo()
        {
            Start = DateTime.Today;
            End = DateTime.Today;
            Type = RecurrenceType.Daily;
            Periodicity = 1;
            DayNumber = 1;
            WeekDays = WeekDays.EveryDay;
            WeekOfMonth = WeekOfMonth.None;
            Range = RecurrenceRange.NoEndDate;
            OccurrenceCount = 1;
        }

        public RecurrenceInfo(DateTime start, int occurrenceCount)
            : this()
        {
            Start = start;
            OccurrenceCount = occurrenceCount;
        }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public RecurrenceType Type { get; set; }

        public int Periodicity { get; set; }

        public int DayNumber { get; set; }

        public WeekDays WeekDays { get; set; }

        public WeekOfMonth WeekOfMonth { get; set; }

        public RecurrenceRange Range { get; set; }

        public int OccurrenceCount { get; set; }

        public string ToXml()
        {
            return new XElement("RecurrenceInfo",
                new XAttribute("Start", XmlConvert.ToString(Start, XmlDateTimeSerializationMode.RoundtripKind)),
                new XAttribute("End", XmlConvert.ToString(End, XmlDateTimeSerializationMode.RoundtripKind)),
                new XAttribute("Type", Type),
                new XAttribute("Periodicity", Periodicity),
                new XAttribute("DayNumber", DayNumber),
                new XAttribute("WeekDays", WeekDays),
                new XAttribute("WeekOfMonth", WeekOfMonth),
                new XAttribute("Range", Range),
                new XAttribute("OccurrenceCount", OccurrenceCount)).ToString(SaveOptions.DisableFormatting);
        }

        public void FromXml(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return;
            }
            XElement e = XElement.Parse(xml);
            Start = ReadDate(e, "Start", Start);
            End = ReadDate(e, "End", End);
            Type = ReadEnum(e, "Type", Type);
            Periodicity = (int?)e.Attribute("Periodicity") ?? Periodicity;
            DayNumber = (int?)e.Attribute("DayNumber") ?? DayNumber;
            WeekDays = ReadEnum(e, "WeekDays", WeekDays);
            WeekOfMonth = ReadEnum(e, "WeekOfMonth", WeekOfMonth);
            Range = ReadEnum(e, "Range", Range);
            OccurrenceCount = (int?)e.Attribute("OccurrenceCount") ?? OccurrenceCount;
        }

        static DateTime ReadDate(XElement e, string name, DateTime current)
        {
            XAttribute a = e.Attribute(name);
            return a == null ? current : XmlConvert.ToDateTime(a.Value, XmlDateTimeSerializationMode.RoundtripKind);
        }

        static T ReadEnum<T>(XElement e, string name, T current)
        {
            XAttribute a = e.Attribute(name);
            return a == null ? current : (T)Enum.Parse(typeof(T), a.Value);
        }
    }

    /// <summary>
    /// An appointment of a given type; only a recurrence pattern carries a RecurrenceInfo.
    /// </summary>
    public class Appointment
    {
        public Appointment(AppointmentType type)
        {
            Type = type;
            if (type == AppointmentType.Pattern)
            {
                RecurrenceInfo = new RecurrenceInfo();
            }
        }

        public AppointmentType Type { get; private set; }

        public RecurrenceInfo RecurrenceInfo { get; private set; }
    }
}

namespace DevExpress.XtraScheduler.Services
{
    // Named by a using directive only; this keeps the namespace in existence.
    internal static class NamespaceAnchor
    {
    }
}
