using System;
using System.IO;
using System.Net;
using System.Collections;
using System.Management;
using BS.Utilities;

namespace SYVILIA.TrackObjects
{
	/// <summary>
	/// TrackResolver Fixes the path of each file.
    /// When a file is played through Windows
    /// Media Player, the path as presented confuses the
    /// program. It needs a fully qualitied path so that it
    /// can be accessed by media player. This class get the 
    /// full path. There is a linkz to the standard NetLib and
    /// System.Management class.
	/// </summary>
	public class TrackResolver
	{
        Ping netMon = new Ping();
        private ArrayList localDrives = new ArrayList();

		/// <summary>
		/// Constructor calles the getLocalDrives method to
        /// return a collection of all local drives
		/// </summary>
		public TrackResolver()
		{
            // Drives are queried once, so drives added after construction are treated as
            // non-local.
            getLocalDrives();
		}

        /// <summary>
        /// Check to see if a network file is available
        /// Fist extracts the hostname portion of the path
        /// and then pings it to see if its available.
        /// This is checked before any network files are added
        /// to the tracklist. If its online, its ok to add otherwise
        /// it will break Media Player.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public bool checkFileIsOnline(string file)
        {
            string hostname = string.Empty;
            string pathAfterSlashes = string.Empty;

            // First extract the hostname
            if (file.StartsWith(@"\\"))
            {
                pathAfterSlashes = file.Substring(2);
                int index = pathAfterSlashes.IndexOf(@"\");
                // Takes the host between the leading slashes and the next one, e.g.
                // \\srv\music\a.mp3 gives "srv".
                hostname = pathAfterSlashes.Substring(0, index); 

                //Ping the host
                if (pingRemotePC(hostname))
                    return true;
                else
                    return false;
            }
            else
                return true;
        }
        
        /// <summary>
        /// Get the fully qualified path of the file.
        /// If the supplied file is not on a local drive, the same one is return.
        /// If its local, builds it with the local hostname.
        /// This means the ful path is accessible through Media Player
        /// If not it doesn't play
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
		public string getFullFilePath(string file)
		{
            // Local paths are rewritten to the administrative share of this machine, e.g.
            // C:\Music\a.mp3 becomes \\HOST\C$\Music\a.mp3.
            FileInfo fi = new FileInfo(file);
            // localDrives holds names such as "C:", so the first two characters of the full path,
            // in upper case, are the drive to compare.
            if (!localDrives.Contains(fi.FullName.Substring(0, 2).ToUpper()))
                return file;
            else
            {
                // A relative path is taken in full, so it holds its drive's colon.
                file = fi.FullName;
                int index = file.IndexOf(":", 0);
                // The colon after the drive letter becomes "$", giving the administrative share
                // name.
                file = file.Substring(0, index) + "$" + file.Substring(index + 1);
                return  @"\\" + Dns.GetHostName() + @"\" + file;
            }   
        }

        /// <summary>
        /// This method gets a list of all local drives currently
        /// accessible. It does this by querrying the LogicalDisk
        /// collection and getting the propery Drivetype and Name
        /// The DRiveType for local disks is always 3 and the driveLetter
        /// is index 0 of the Name
        /// </summary>
        private void getLocalDrives()
        {
            ManagementObjectSearcher oMgmtObjsrc = new ManagementObjectSearcher("SELECT * From Win32_LogicalDisk ");
            ManagementObjectCollection oMgmtObjColl = oMgmtObjsrc.Get();
            int iDriveType;

            // Loop through the collection of drives
            // For each one retrieved, query the DriveType property and
            // check if the drive is local or not;
            // If its local store in the private collection

            foreach (ManagementObject oMgmtObject in oMgmtObjColl)
            {
                iDriveType = int.Parse(oMgmtObject["DriveType"].ToString());
                // DriveType 3 is the WMI value for a local fixed disk. Removable, network and
                // optical drives are left out.
                if (iDriveType == 3)
                    localDrives.Add(oMgmtObject["Name"].ToString());
            }
        }

        /// <summary>
        /// Ping a remote PC to see if its accessible
        /// If not we won't be able to access files on it
        /// </summary>
        /// <param name="hostname"></param>
        /// <returns></returns>
        private bool pingRemotePC(string hostname)
        {
            // An empty host counts as offline without sending a ping.
            if(hostname.Equals(String.Empty))
                return false;
            
            PingResponse response = netMon.PingHost(hostname,2); 

            if (response == null)
                return false;
            else
                return ProcessResponse(response);
                   
        }

        /// <summary>
        /// Process the reponse
        /// Overkill really, but shows how the response object works
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private bool ProcessResponse(PingResponse response)
        {
            switch (response.PingResult)
            {
                // Only a successful reply counts as online. Every other result, including unknown
                // ones, is treated as offline.
                case PingResponseType.Success:
                    return true;
 
                case PingResponseType.TimedOut:
                    return false;

                case PingResponseType.HostUnreachable:
                    return false;

                case PingResponseType.Error:
                    return false;

                case PingResponseType.Started:
                    return false;
                default:
                    return false;
            }
        }
	}
}
