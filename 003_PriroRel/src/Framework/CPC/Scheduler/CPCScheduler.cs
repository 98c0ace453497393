using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BaseTypes;
using CPC.PlatformDepended;

namespace CPC.Scheduler
{
    /// <summary>
    /// The scheduler's tasks, in start order, kept in Scheduler.xml in the data folder (read when
    /// first asked for). Each task has a job in the operating system's scheduler, which starts
    /// the program for it.
    /// </summary>
    public class CPCScheduler
    {
        public static CPCScheduler _m = new CPCScheduler();

        public const string FileName = "Scheduler.xml";

        private List<SchedulerItem> _Items;

        /// <summary>
        /// A copy of the tasks, sorted by start time.
        /// </summary>
        public List<SchedulerItem> GetList()
        {
            lock (this)
                return new List<SchedulerItem>(Items());
        }

        /// <summary>
        /// Drops the task and its job in the OS; false for a task not in the list.
        /// </summary>
        public bool Delete(SchedulerItem item)
        {
            lock (this)
            {
                List<SchedulerItem> items = Items();
                if (!items.Remove(item))
                    return false;
                Save(items);
            }
            if (SchedulerPlatformApi._m != null)
                SchedulerPlatformApi._m.DeleteSchedulerJobInOS(item);
            SchedulerProcessor.RaiseUpdateSchedulerList();
            return true;
        }

        private List<SchedulerItem> Items()
        {
            if (_Items == null)
                _Items = Load();
            return _Items;
        }

        private static string FilePath()
        {
            return Path.Combine(FileSystem.GetDefaultAppDataFolder().GetPath(), FileName);
        }

        /// <summary>
        /// A missing file holds no task.
        /// </summary>
        private static List<SchedulerItem> Load()
        {
            string file = FilePath();
            var items = new List<SchedulerItem>();
            if (!File.Exists(file))
                return items;
            foreach (XElement e in XDocument.Load(file).Root.Elements("Task"))
            {
                items.Add(new SchedulerItem
                {
                    m_Type = (EType)Enum.Parse(typeof(EType), (string)e.Attribute("type")),
                    m_UtcStartTime = DateTime.Parse((string)e.Attribute("start"), CultureInfo.InvariantCulture,
                        DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal),
                    m_Duration = TimeSpan.FromMinutes((int)e.Attribute("duration")),
                    m_ChannelID = new ChannelID((int)e.Attribute("channel")) { m_DevID = (int?)e.Attribute("device") ?? 0 },
                    m_LastExecuteResult = (int?)e.Attribute("result") ?? 0
                });
            }
            items.Sort((a, b) => a.m_UtcStartTime.CompareTo(b.m_UtcStartTime));
            return items;
        }

        /// <summary>
        /// The data folder is made when missing (a first run, or one given at start).
        /// </summary>
        private static void Save(List<SchedulerItem> items)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath()));
            new XDocument(new XElement("Scheduler", items.Select(i => new XElement("Task",
                new XAttribute("type", i.m_Type.ToString()),
                new XAttribute("start", i.m_UtcStartTime.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)),
                new XAttribute("duration", (int)i.m_Duration.TotalMinutes),
                new XAttribute("channel", i.m_ChannelID == null ? 0 : i.m_ChannelID.Number),
                new XAttribute("device", i.m_ChannelID == null ? 0 : i.m_ChannelID.m_DevID),
                new XAttribute("result", i.m_LastExecuteResult))))).Save(FilePath());
        }
    }
}
