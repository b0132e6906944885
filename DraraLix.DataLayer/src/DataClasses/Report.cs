/*
 * Holds a report's title, description, version, file bytes and last-edit stamp, with each backed
 * property written through SetProperty from BaseDataClass. Validation runs one column at a time
 * through the IDataErrorInfo indexer. The indexer records or clears that column's message in the
 * shared _errors collection, then raises a change for IsValid. IsValid therefore reflects only the
 * columns that have been asked about so far.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;

namespace DraraLix.DataLayer.DataClasses
{
  public class Report : BaseDataClass
  {
    #region [ Members ]
    private Guid _id;
    private string _title;
    private string _description;
    private string _version;
    private byte[] _file;
    #endregion

    #region [ Constructor ]
    public Report() { }
    #endregion

    #region [ Properties ]

    public virtual Guid Id
    {
      get
      {
        return _id;
      }
      set
      {
        SetProperty(ref _id, value);
      }
    }

    public virtual string Title
    {
      get
      {
        return _title;
      }
      set
      {
        SetProperty(ref _title, value);
      }
    }

    public virtual string Description
    {
      get
      {
        return _description;
      }
      set
      {
        SetProperty(ref _description, value);
      }
    }

    public virtual byte[] File
    {
      get
      {
        return _file;
      }
      set
      {
        SetProperty(ref _file, value);
      }
    }

    public virtual string Version
    {
      get
      {
        return _version;
      }
      set
      {
        SetProperty(ref _version, value);
      }
    }

    public virtual string LastEditor { get; set; }

    public virtual DateTime LastEditDate { get; set; }

    #region [ Not Mapped ]

    /// <summary>
    /// True while _errors is empty; entries appear only through the indexer, so a report whose
    /// columns were never queried counts as valid.
    /// </summary>
    public override bool IsValid => _errors.Count == 0;

    #endregion

    #endregion

    #region [ Methods ]

    public override string ToString()
    {
      return _title;
    }

    #endregion

    #region [ IDataErrorInfo Implementation ] 

    /// <summary>
    /// Returns null when the column passes, else the resource message; columns other than Title and
    /// File are not checked and always return null.
    /// </summary>
    public override string this[string columnName]
    {
      get
      {
        string result = null;

        #region [ Clear Previous Errors ]

        // The old message for this column is dropped first, so a column that now passes keeps no
        // stale error and the Add below never meets an existing entry.
        if (_errors.ContainsKey(columnName))
          _errors.Remove(columnName);

        #endregion

        #region [ Validate Rules ]

        switch (columnName) // Which Property?
        {
          case nameof(Title):
            if (string.IsNullOrEmpty(Title))
              result = Resources.ModuleStrings.reportTitleValidateIsEmpty;
            break;

          case nameof(File):
            // Ten bytes or fewer count as empty: a 10-byte array fails, an 11-byte one passes.
            if (File == null || File.Length <= 10)
              result = Resources.ModuleStrings.reportFileValidateIsEmpty;
            break;
                    default: break;
        }

        #endregion

        #region [ Add Error If Any To Error Collection For This Column ]

        if (!string.IsNullOrEmpty(result))
          _errors.Add(columnName, result);

        #endregion
        RaisePropertyChanged(() => IsValid);
        return result;
      }
    }

    #endregion
  }
}
