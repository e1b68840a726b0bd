/*
 * Defines the data shapes for backup schedules and storage settings that travel both as WCF data
 * contracts and through XmlSerializer. The two serializers see different members. Data contracts
 * use the typed properties, such as the nullable dates and the task list. XML instead uses string
 * and array companion properties that convert to and from those typed properties on every get and
 * set. TriggerDescription belongs to neither format and only renders a task as readable text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Serialization;

namespace Belnevo.CloudBackup.Agent.Core.Model
{
    /// <summary>
    /// Describes one scheduled backup trigger. In TriggerDescription, TaskType decides which of the
    /// weekday, month-day and month arrays are used.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SchedulerTask
    {
        [DataMember]
        [XmlAttribute]
        public SchedulerTaskType TaskType { get; set; }

        [DataMember]
        [XmlAttribute]
        public BackupOperation TaskOperation { get; set; }

        [DataMember]
        [XmlAttribute]
        public BackupType BackupType { get; set; }

        /// <summary>
        /// XmlSerializer cannot write a nullable value as an attribute, so both dates are hidden
        /// from XML and written through the string properties below.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        public DateTime? StartDate { get; set; }

        [DataMember]
        [XmlIgnore]
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Writes EndDate in the invariant culture's general pattern, MM/dd/yyyy HH:mm:ss, and
        /// writes an empty string for null. Fractional seconds are not kept.
        /// </summary>
        [IgnoreDataMember]
        [XmlAttribute("EndDate")]
        public string EndDateString
        {
            get
            {
                return (EndDate == null ? string.Empty : EndDate.Value.ToString(CultureInfo.InvariantCulture));
            }

            // Blank text and text that fails to parse both leave EndDate null, so a malformed
            // attribute is dropped without an error. Text with no time zone is read as local time.
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    EndDate = null;
                }
                else
                {
                    DateTime _parsedTime;
                    if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out _parsedTime))
                    {
                        EndDate = _parsedTime;
                    }
                    else
                    {
                        EndDate = null;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors EndDateString for StartDate, with the same format, the same blank handling and
        /// the same silent null on text that cannot be parsed.
        /// </summary>
        [IgnoreDataMember]
        [XmlAttribute("StartDate")]
        public string StartDateString
        {
            get
            {
                return (StartDate == null ? string.Empty : StartDate.Value.ToString(CultureInfo.InvariantCulture));
            }

            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    StartDate = null;
                }
                else
                {
                    DateTime _parsedTime;
                    if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out _parsedTime))
                    {
                        StartDate = _parsedTime;
                    }
                    else
                    {
                        StartDate = null;
                    }
                }
            }
        }

        /// <summary>
        /// Values are DayOfWeek numbers, where 0 is Sunday and 6 is Saturday, because
        /// TriggerDescription casts them directly.
        /// </summary>
        [DataMember]
        [XmlArray]
        public int[] WeekDays { get; set; }

        [DataMember]
        [XmlArray]
        public int[] MonthDays { get; set; }

        /// <summary>
        /// Each value indexes the invariant culture's MonthNames, where 0 is January and 11 is
        /// December. A value of 12 gives an empty name, and any value outside 0 to 12 makes
        /// TriggerDescription throw.
        /// </summary>
        [DataMember]
        [XmlArray]
        public int[] Months { get; set; }

        [IgnoreDataMember]
        [XmlIgnore]
        public string TriggerDescription
        {
            get
            {
                string result;
                // Each branch passes StartDate to string.Format, so a null start time leaves a
                // blank where the time would be instead of failing. Only values outside the four
                // handled task types throw.
                switch (TaskType)
                {
                    // Once returns straight away, so an EndDate is never appended to a one-off
                    // task's description.
                    case SchedulerTaskType.Once:
                        return string.Format("{1} Once at {0:yyyy-MM-dd HH:mm}", StartDate, TaskOperation);
                    case SchedulerTaskType.Daily:
                        result = string.Format("{1} Daily at {0:HH:mm}", StartDate, TaskOperation);
                        break;
                    // With WeekDays {1, 5} and StartDate at 08:30, this yields "<operation> Weekly
                    // at 08:30 every Monday,Friday". A null array gives an empty day list.
                    case SchedulerTaskType.Weekly:
                        var wdNames = String.Join(",", (WeekDays ?? new int[0]).Select(d => ((DayOfWeek)d).ToString()));
                        result = string.Format("{2} Weekly at {0:HH:mm} every {1}", StartDate, wdNames, TaskOperation);
                        break;
                    case SchedulerTaskType.Monthly:
                        var mdNames = String.Join(",", (MonthDays ?? new int[0]).Select(i => i.ToString(CultureInfo.InvariantCulture)));
                        var moNames = CultureInfo.InvariantCulture.DateTimeFormat.MonthNames;
                        var moName = String.Join(",", (Months ?? new int[0]).Select(i => moNames[i]));
                        result = String.Format("{3} Monthly at {0:HH:mm} on a day {1} of {2}", StartDate, mdNames, moName, TaskOperation);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                if (EndDate != null)
                {
                    result = String.Format("{0} until {1:yyyy-MM-dd HH:mm}", result, EndDate.Value);
                }

                return result;
            }
        }
    }

    [Serializable]
    [DataContract]
    public class SchedulerTasks
    {
        [DataMember]
        [XmlIgnore]
        public IList<SchedulerTask> Tasks { get; set; }

        /// <summary>
        /// XML-only array form of Tasks.
        /// </summary>
        [IgnoreDataMember]
        [XmlArray("Tasks")]
        public SchedulerTask[] TasksArray
        {
            // The getter builds a fresh array on each call, so edits to the returned array do not
            // reach Tasks. The setter likewise replaces Tasks with a new list copied from the
            // array.
            get { return Tasks == null ? null : Tasks.ToArray(); }
            set { Tasks = value == null ? null : value.ToList(); }
        }
    }

    /// <summary>
    /// Carries backup storage options through data contracts. It has no XML-specific attributes.
    /// </summary>
    [Serializable]
    [DataContract]
    public class Settings
    {
        [DataMember]
        public BackupStorageType[] StorageTypes { get; set; }

        [DataMember]
        public string StorageFolder { get; set; }

        [DataMember]
        public string StorageUser { get; set; }

        [DataMember]
        public string StoragePassword { get; set; }

        [DataMember]
        public string HotSwapAgentFileServiceEndpoint { get; set; }
    }
}
