/*
 * Moves PQDIF files from an FTP host into the DraraLix database. Each Receive pings the host,
 * connects over passive FTP and walks _source.Path recursively for .pqd files. Each file not yet
 * recorded is downloaded to PqdifDirectory, imported with PqdifHandler and optionally copied back
 * to _source.Path, and then both the remote file and the local download are deleted. The channel
 * list is ignored and no connection is kept between calls; the constructor only checks that the
 * host answers a ping.
 */
using Opc.Da;
using Opc.Hda;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.FtpClient;
using System.Net.NetworkInformation;

namespace DraraLix.Service.Mediators
{
    /// <summary>
    /// The PQDIF Frontend is creating PQDIF files in a specified directory.
    /// This mediator is monitoring the specified frontend directory
    /// and stores files in a local directory.
    /// </summary>
    internal sealed class PqdifFtpMediator : Mediator
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PqdifFtpMediator(Source source)
            : base(source)
        {
            // ping connection
            var ping = new Ping();

            // Throws when the reply has any status other than Success, so the mediator cannot be
            // created for a host that does not answer within ten seconds.
            var result = ping.Send(source.Host, 10000);
            if (result != null)
                if (result.Status == IPStatus.Success)
                    return;

            if (result != null)
                throw new Exception(string.Format(SharedMediatorVariables.CannotContactStationText, result.Status));
            return;
        }

        /// <summary>
        /// receives data and serializes to DB
        /// </summary>
        /// <returns>returns true if successful, else false</returns>
        public override bool Receive(List<Channel> ignored)
        {
            FtpClient? ftp = null;
            List<string>? pathList = null;
            string? path = null;
            DraraLixDbContext? dbContext = null;
            string? srcFile = null;
            PqdifFile? pqdifFile = null;
            Stream? orgStream = null;
            FileStream? dstStream = null;
            Guid calcGuid = Guid.Empty;
            string? calcUnit = null;

            PqdifHandler? pqdifFile2;

            try
            {
                if (CheckConnection())
                {
                    // establish ftp connection
                    ftp = new FtpClient();
                    ftp.Host = _source.Host;
                    ftp.Credentials = new System.Net.NetworkCredential(_source.Username, _source.Password);
                    // Passive mode makes the client open the data connection; with thread-safe
                    // data connections off, OpenRead uses this client's own control connection
                    // instead of opening a new one.
                    ftp.DataConnectionType = FtpDataConnectionType.PASV;
                    ftp.EnableThreadSafeDataConnections = false;

                    ftp.Connect();

                    // gets info on pqdif-files
                    pathList = new List<string>();

                    // Fills pathList with the remote paths of .pqd files in the folder and all of
                    // its subfolders.
                    GetPqdifFileListing(ftp, pathList, _source.Path);

                    if (pathList.Count > 0)
                    {
                        // pqdif-directory
                        path = SharedMediatorVariables.PqdifDirectory;

                        // gets database context
                        using (dbContext = new DraraLixDbContext())
                        {
                            foreach (string file in pathList)
                            {
                                // Only the name part is matched below, and with Contains, so a
                                // stored Filename such as "old/a.pqd" or "ba.pqd" also counts for
                                // "a.pqd". A match with blank Info makes the whole file be
                                // skipped, remote copy included.
                                var fileName = System.IO.Path.GetFileName(file);

                                // saves file, prevents storage of same file twice
                                if (!dbContext.PqdifFiles.Any(w => w.SourceId == _source.Id &&
                                    w.Filename.Contains(fileName) &&
                                    w.Info.Trim() == ""))
                                {
                                    // A row with non-blank Info does not block the import; the
                                    // first such row is deleted and saved before the file is
                                    // fetched again.
                                    if (dbContext.PqdifFiles.Any(w => w.SourceId == _source.Id &&
                                        w.Filename.Contains(fileName) &&
                                        w.Info.Trim() != ""))
                                    {
                                        pqdifFile = dbContext.PqdifFiles.FirstOrDefault(w => w.SourceId == _source.Id &&
                                            w.Filename.Contains(fileName) &&
                                            w.Info.Trim() != "");

                                        if (pqdifFile != null)
                                            dbContext.PqdifFiles.Remove(pqdifFile);
                                        var save = dbContext.SaveChanges();
                                    }

                                    // Same file name under PqdifDirectory; File.Create below
                                    // overwrites any file of that name there.
                                    srcFile = System.IO.Path.Combine(path, System.IO.Path.GetFileName(file));

                                    // open directly
                                    orgStream = ftp.OpenRead(file, FtpDataType.Binary);

                                    // save stream to file
                                    try
                                    {
                                        dstStream = File.Create(srcFile);
                                        // The finally disposes the FTP stream even when
                                        // File.Create or the copy throws.
                                        orgStream.CopyTo(dstStream);

                                        dstStream.Close();
                                        orgStream.Close();
                                    }
                                    finally
                                    {
                                        if (orgStream != null)
                                            orgStream.Dispose();
                                    }

                                    pqdifFile2 = new PqdifHandler();
                                    // The last argument selects database storage; a non-empty
                                    // calcUnit coming back is treated as an import error.
                                    pqdifFile2.ImportPqdifIntoDatabase(srcFile, _source.Id,
                                        _source.PqdifStorage == PqdifStorage.Database, out calcGuid, out calcUnit);

                                    if (!string.IsNullOrEmpty(calcUnit))
                                    {
                                        if (!calcUnit.Equals(""))
                                        {
                                            Logger.Log(_source.Name + @" (" + SharedMediatorVariables.SourceText(_source) + @")",
                                                LogLevel.FatalError, LogCategory.Communication, @"File (" + file + @")",
                                                string.Format(SharedMediatorVariables.ErrorWhileRunningMediatorText, calcUnit));
                                            // The continue skips the copy and both deletes, so the
                                            // remote file and the local download stay where they
                                            // are.
                                            continue;
                                        }
                                    }

                                    // Only Disk storage copies the file on; _source.Path serves
                                    // here as both the FTP folder and a local directory.
                                    if (_source.PqdifStorage == PqdifStorage.Disk)
                                    {
                                        // The copy goes back into _source.Path, and File.Copy
                                        // replaces a file of that name already there.
                                        if (Directory.Exists(_source.Path))
                                            File.Copy(srcFile, System.IO.Path.Combine(_source.Path, Path.GetFileName(srcFile)), true);
                                    }

                                    // The remote file is removed only after a successful import,
                                    // so a file that failed to import is found again by the next
                                    // Receive.
                                    ftp.DeleteFile(file);

                                    Cleanup.DeleteFile(srcFile);
                                }
                            }
                        }
                    }

                    // Reached after all files are handled, and also when the listing found none.
                    ftp.Disconnect();

                    return true;
                }
                else
                {
                    Logger.Log(SharedMediatorVariables.SourceText(_source), LogLevel.Warning, LogCategory.Communication, @"PqdifFtp-Mediator.Receive()",
                        string.Format(SharedMediatorVariables.CannotContactStationText, @"station"));
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the cycle; files handled before it stay imported and deleted.
                Logger.Log(SharedMediatorVariables.SourceText(_source), LogLevel.FatalError, LogCategory.Communication, @"PqdifFtp-Mediator.Receive()",
                    string.Format(SharedMediatorVariables.ErrorWhileRunningMediatorText, Oi.ExceptionText(ex)));
                return false;
            }
        }

        /// <summary>
        /// stops the mediator
        /// </summary>
        /// <returns>returns true if successful, else false</returns>
        public override bool Stop()
        {
            // Nothing to release, because each Receive creates and disconnects its own FtpClient.
            return true;
        }

        /// <summary>
        /// A ping-only reachability test with a ten-second timeout. A non-Success status, a null
        /// reply and an exception all give false, and only the exception is logged as an error.
        /// </summary>
        private bool CheckConnection()
        {
            try
            {
                Logger.Log(SharedMediatorVariables.SourceText(_source), LogLevel.Debug, LogCategory.Communication, @"PqdifFtp-Mediator.CheckConnection()",
                    string.Format(SharedMediatorVariables.TestingConnectionText, _source.Host));

                var result = new Ping().Send(_source.Host, 10000);
                if (result != null)
                    if (result.Status == IPStatus.Success)
                    {
                        return true;
                    }

                return false;
            }
            catch (Exception ex)
            {
                Logger.Log(SharedMediatorVariables.SourceText(_source), LogLevel.FatalError, LogCategory.Communication, @"PqdifFtp-Mediator.CheckConnection()",
                    Oi.ExceptionText(ex));
                return false;
            }
        }

        /// <summary>
        /// Depth-first walk that appends .pqd paths to files. Backslashes are removed from each
        /// FullName, so "/data\a.pqd" becomes "/dataa.pqd".
        /// </summary>
        private void GetPqdifFileListing(FtpClient ftp, List<string> files, string path)
        {
            FtpListItem? item = null;

            string? itemName;

            // navigate to the path
            ftp.SetWorkingDirectory(path);

            foreach (var item2 in ftp.GetListing(path))
            {
                item = item2;

                itemName = item.FullName.Replace(@"\", @"");

                switch (item.Type)
                {
                    // Skipping "." and ".." keeps the recursion from revisiting the current or
                    // parent folder endlessly.
                    case FtpFileSystemObjectType.Directory:
                        // ignore directory listings for current and parent directory
                        if (item.Name == "." || item.Name == "..")
                            continue;

                        // recurse through all sub directories
                        GetPqdifFileListing(ftp, files, itemName);

                        break;
                    case FtpFileSystemObjectType.File:
                        // EndsWith is case-sensitive here, so "A.PQD" is not collected; entries
                        // that are neither files nor directories, such as links, are ignored.
                        if (itemName.EndsWith(@".pqd"))
                            files.Add(itemName);
                        break;
                }
            }
        }
    }
}
