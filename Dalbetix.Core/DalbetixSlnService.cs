/*
 * Holds the single open solution and a most-recent-first list of archive paths that persists in
 * RecentlyUsedSln.xml under DataPath. OpenSln closes any current solution, unpacks the new one,
 * raises the opened event and records its path. CloseAndSaveCurrentSln raises the closed event,
 * packages the solution and clears it. The constructor loads the list and hooks its saving to the
 * manager's shutdown event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using Dalbetix;
using Dalbetix.Core;

namespace Dalbetix.Core
{
    /// <summary>
    /// 解决方案服务仅与当前系统绑定
    /// 仅有一个解决方案
    /// </summary>
    public class DalbetixSlnService
    {
        public List<string> RecentlyUsedSlns { get; set; }
        internal DalbetixSlnService()
        {
            RecentlyUsedSlns = new List<string>();
            // A load failure, such as a missing file, leaves the list empty or partly filled; the
            // finally block still subscribes the save, so the file is written at shutdown either
            // way.
            try
            {
                XElement xml = XElement.Load(Path.Combine(DalbetixServiceManager.DataPath, @"GobalConfig\RecentlyUsedSln.xml"));
                foreach (XElement ele in xml.Elements("RecentlyUsedSln"))
                {
                    RecentlyUsedSlns.Add(ele.Attribute("Path").Value);
                }
            }
            catch
            {
              DalbetixServiceManager.LogServ.Warn("Can't Load RecentlyUsedSln!");
              return;
            }
            finally{
                DalbetixServiceManager.Instance.ShutdownEventHandler += new ShutDown(SaveRecentlyUsedSlnList);           
            }

        }

        public DalbetixSln CurrentSln { get; private set; }

        public event EventHandler SlnClosedHandler;
        public event EventHandler SlnOpenedHanlder;
        public void OpenSln(string fullPath, string pwd = "")
        {
            // The previous solution only gets the closed event here; it is not packaged, unlike in
            // CloseAndSaveCurrentSln.
            if (CurrentSln != null)
            {
                OnSlnClosed(null, null);
            }
            CurrentSln = DalbetixSln.UnPackage(fullPath,pwd);
            OnSlnOpened(null, null);
            // A new path goes to the front, and with ten entries the tenth is removed first, so
            // the count stays at ten; a path already listed keeps its position.
            if (RecentlyUsedSlns.IndexOf(CurrentSln.FullName) == -1)
            {
                if (!(RecentlyUsedSlns.Count < 10))
                {
                    RecentlyUsedSlns.RemoveAt(9);
                }
                RecentlyUsedSlns.Insert(0, CurrentSln.FullName);
            }
        }

        public void CloseAndSaveCurrentSln()
        {
            if (CurrentSln != null)
            {
                // The plug-ins save their files into the solution on this event, before it is packaged.
                OnSlnClosed(null, null);
                CurrentSln.Package();
                CurrentSln = null;
            }
        }

        public void SaveRecentlyUsedSlnList()
        {
            XElement xml = new XElement("RecentlyUsedSlns");
            foreach (string str in RecentlyUsedSlns)
            {
                xml.Add(new XElement("RecentlyUsedSln", new XAttribute("Path", str)));
            }
            xml.Save(Path.Combine(DalbetixServiceManager.DataPath, @"GobalConfig\RecentlyUsedSln.xml"));
        }

        public void OnSlnOpened(object sender, EventArgs e)
        {
            if (SlnOpenedHanlder != null)
            {
                SlnOpenedHanlder(sender, e);
            }
        }

        public void OnSlnClosed(object sender, EventArgs e)
        {
            if (SlnClosedHandler != null)
            {
                SlnClosedHandler(sender, e);
            }
        }
    }

}
