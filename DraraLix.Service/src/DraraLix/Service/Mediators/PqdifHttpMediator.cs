/*
 * Pulls PQDIF files from a web server's HTML directory listings and imports them into the database
 * for one source. Receive first calls CheckConnection. GetPqdifFileListing then walks the listing
 * pages recursively and fills a dictionary that maps each lowercased link name to its request
 * path. Each name is checked against stored PqdifFile rows, downloaded to the temp folder, passed
 * to PqdifHandler, and then archived or deleted. Failures go to LogDc rather than being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using System.Linq.Expressions;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.Service.Mediators
{
  internal sealed class PqdifHttpMediator : Mediator
  {
    public PqdifHttpMediator(Source source) : base(source) { }

    /// <summary>
    /// Makes no network call: it logs a debug entry naming the host and returns true, so false
    /// comes only if that logging throws.
    /// </summary>
    private bool CheckConnection()
    {
      Exception error = null;

      try
      {
        LogDc.AddLog(_source.Id, LogLevel.Debug, LogCategory.Communication,
          Properties.Resources.ConnectioningToHttpServer,
          string.Format(Properties.Resources.ConnectingToHost, _source.Host));
        return true;
      }
      catch (Exception exception)
      {
        error = exception;
        LogDc.AddLog(_source.Id, LogLevel.FatalError, LogCategory.Communication,
          Properties.Resources.ConnectioningToHttpServer,
          exception.FlattenErrorMessages());
        return false;
      }
    }

    /// <summary>
    /// Returns true once the connection check passes, even if single files failed, since those are
    /// logged and skipped; any thrown exception yields false.
    /// </summary>
    public override bool Receive(List<Channel> ignored)
    {
      Dictionary<string, string> files = null;
      DraraLixDbContext db = null;
      WebClient client = null;
      string tempFolder = null;
      PqdifFile existingPqdifFile = null;

      Guid uuid = Guid.Empty;
      string outFile = null;
      string errorMessage = null;
      PqdifHandler pqdifHandler = null;
      Exception error = null;

      try
      {
        if (CheckConnection())
        {
          files = new Dictionary<string, string>();
          GetPqdifFileListing(_source.Host, _source.Path, files);

          if (files.Count > 0)
          {
            using (db = new DraraLixDbContext())
            {
              client = new WebClient();
              tempFolder = Path.GetTempPath();
              foreach (var file in files)
              {
                // A row for this source whose Filename contains the key and whose Info is blank
                // counts as imported, so the file is skipped.
                if (!db.PqdifFiles.Any(
                  pf => pf.SourceId == _source.Id &&
                        pf.Filename.Contains(file.Key) &&
                        pf.Info.Trim() == String.Empty))
                {
                  // A matching row with non-blank Info is removed and saved first, so the file is
                  // fetched and imported again.
                  if (db.PqdifFiles.Any(pf => pf.SourceId == _source.Id &&
                                              pf.Filename.Contains(file.Key) &&
                                              pf.Info.Trim() != String.Empty))
                  {
                    existingPqdifFile = db.PqdifFiles.FirstOrDefault(pf =>
                      pf.SourceId == _source.Id && pf.Filename.Contains(file.Key) &&
                      pf.Info.Trim() != String.Empty);
                    if (existingPqdifFile != null)
                      db.PqdifFiles.Remove(existingPqdifFile);
                    int count = db.SaveChanges();
                  }

                  string localName = Path.GetFileName(file.Key);
                  outFile = tempFolder + localName;
                  // Skips names whose resolved path is not directly inside the temp folder. For
                  // example, key "site1/a.pqd" gives localName "a.pqd", which passes. GetTempPath
                  // ends in a separator, so plain concatenation works.
                  if (string.IsNullOrEmpty(localName) ||
                      !string.Equals(Path.GetDirectoryName(Path.GetFullPath(outFile)),
                        Path.GetFullPath(tempFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar),
                        StringComparison.OrdinalIgnoreCase))
                    continue;

                  // The stripped host is written back onto _source, so Host loses its scheme from
                  // the first download on.
                  _source.Host = _source.Host.Replace("http://", "");
                  client.DownloadFile("http://" + _source.Host + file.Value, outFile);

                  pqdifHandler = new PqdifHandler();
                  pqdifHandler.ImportPqdifIntoDatabase(outFile, _source.Id, _source.PqdifStorage == PqdifStorage.Database, out uuid, out errorMessage);

                  if (!string.IsNullOrEmpty(errorMessage))
                  {
                    // ChannelInProcess is not treated as a failure and goes on to archiving and
                    // deletion; any other message is logged and the loop moves to the next file.
                    if (errorMessage != Properties.Resources.ChannelInProcess)
                    {
                      LogDc.AddLog(_source.Id, LogLevel.FatalError,
                        LogCategory.Communication,
                        Properties.Resources.ReadChannelDataFailed,
                        string.Format(Properties.Resources.OutFileHasError, file.Key,
                          errorMessage));
                      continue;
                    }
                  }

                  if (_source.PqdifStorage == PqdifStorage.Disk)
                  {
                    // ArchivingPath is joined to the file name without a separator, so it must end
                    // in one.
                    if (DraraLix.DataLayer.Helpers.Helper.IsArchivingFolderSet(_source.ArchivingPath))
                      FileUtils.MoveFile(outFile,
                        _source.ArchivingPath + Path.GetFileName(outFile));
                  }
                  // Also runs after a move; File.Delete does not throw for a file that is already
                  // gone.
                  File.Delete(outFile);
                }
              }
            }
          }
          return true;
        }
        LogDc.AddLog(_source.Id, LogLevel.Warning,
          LogCategory.Communication, Properties.Resources.HttpReceivingFailed,
          Properties.Resources.ConnectionNotEstablished);
        return false;
      }
      catch (Exception exception)
      {
        error = exception;
        LogDc.AddLog(_source.Id, LogLevel.FatalError,
          LogCategory.Communication, Properties.Resources.HttpReceivingFailed,
          exception.FlattenErrorMessages());
        return false;
      }
      finally
      {
        // The single WebClient serves every download in the loop and is released here on any exit.
        if (client != null) client.Dispose();
        if (db != null) db.Dispose();
      }
    }


    /// <summary>
    /// Listing /data/ with links "Site1/" and "A.PQD" recurses into /data/site1/ and adds key
    /// "a.pqd" with value "/data/a.pqd". Contains(".pqd") also accepts ".pqdif" names.
    /// </summary>
    private void GetPqdifFileListing(string host, string path, Dictionary<string, string> files)
    {
      WebClient client = null;
      // Group 1 holds the href value whether double-quoted, single-quoted or bare, and at most one
      // space may separate "<a" from "href".
      const string LinkPattern = @"<a( )?href\s*=\s*(""(?<1>.*?)""|'(?<1>.*?)'|(?<1>[^'"">\s]+))";
      string stringHtml = null;
      MatchCollection matches = null;
      Match m = null;

      host = host.Replace("http://", "");

      client = new WebClient();
      stringHtml = client.DownloadString("http://" + host + path);
      matches = Regex.Matches(stringHtml, LinkPattern,
        RegexOptions.Singleline
        | RegexOptions.Multiline
        | RegexOptions.IgnoreCase);
      foreach (Match match in matches)
      {
        m = match;
        // Parent links are skipped so that the recursion never climbs back up.
        if (match.Groups[1].Value.ToLower() != "../")
        {
          // Only relative links ending in "/" are followed as subfolders; absolute links are not
          // appended to path.
          if (match.Groups[1].Value.EndsWith("/") && !match.Groups[1].Value.StartsWith("/") &&
              !match.Groups[1].Value.Contains("://"))
            GetPqdifFileListing(host, path + match.Groups[1].Value.ToLower(), files);

          // A .pqd name linked twice is kept once.
          if (match.Groups[1].Value.ToLower().Contains(".pqd"))
            files[match.Groups[1].Value.ToLower()] = path + match.Groups[1].Value.ToLower();
        }
      }
    }

    public override bool Stop()
    {
      return true;
    }
  }
}
