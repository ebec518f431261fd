// Stand-in for System.Management (WMI), Windows' management service, whose Mono version throws
// NotImplementedException from ManagementObjectSearcher.Get(). Only the members TrackResolver calls
// are here, and only the Win32_LogicalDisk query is answered, from this machine's drives.
using System;
using System.IO;
using System.Collections;

namespace System.Management
{
	/// <summary>
	/// Runs a WMI query against this machine
	/// </summary>
	public class ManagementObjectSearcher
	{
        private string queryString;

        /// <summary>
        /// Sets up the query to run
        /// </summary>
        /// <param name="queryString"></param>
        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        /// <summary>
        /// Runs the query. Each drive of this machine is given as a
        /// Win32_LogicalDisk with its DriveType and Name
        /// </summary>
        /// <returns></returns>
        public ManagementObjectCollection Get()
        {
            if (queryString.IndexOf("Win32_LogicalDisk") < 0)
                throw new NotSupportedException("Only Win32_LogicalDisk is answered: " + queryString);

            ManagementObjectCollection oMgmtObjColl = new ManagementObjectCollection();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                ManagementObject oMgmtObject = new ManagementObject();
                // DriveInfo numbers its drive types as WMI does: 3 a local fixed disk, 2 removable,
                // 4 network, 5 CD, 6 RAM disk, 1 no root and 0 unknown.
                oMgmtObject.properties["DriveType"] = (int)drive.DriveType;
                // WMI names C:\ as "C:"; a root such as "/" stays as it is.
                string name = drive.Name;
                if (name.EndsWith(@":\"))
                    name = name.Substring(0, name.Length - 1);
                oMgmtObject.properties["Name"] = name;
                oMgmtObjColl.Add(oMgmtObject);
            }
            return oMgmtObjColl;
        }
	}

	/// <summary>
	/// The objects a query gives back
	/// </summary>
	public class ManagementObjectCollection : ArrayList
	{
	}

	/// <summary>
	/// One object of a query, its properties read by name
	/// </summary>
	public class ManagementObject
	{
        internal Hashtable properties = new Hashtable();

        /// <summary>
        /// The value of the named property
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                return properties[propertyName];
            }
        }
	}
}
