/*
 * Stores serial-port settings, keeping Parity and StopBits from System.IO.Ports as plain integers
 * beside enum-typed properties that cast to and from them. Most setters go through SetProperty
 * from BaseDataClass, while the enum setters compare the integer first and return early when
 * nothing changes. Validation goes through the IDataErrorInfo indexer. The indexer replaces the
 * queried column's entry in the shared _errors collection and then raises a change for IsValid.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.IO.Ports;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace DraraLix.DataLayer.DataClasses
{
  public partial class SerialPort : BaseDataClass
  {
    #region [ Members ]
    private Guid _id;
    private string _name;
    private int _baudRate;
    private int _parityValue;
    private int _dataBits;
    private int _stopBitsValue;
    #endregion

    #region [ Constructor ]
    public SerialPort() { }
    #endregion
    #region [ Properties ]

    public virtual Guid Id { 
      get
      {
        return _id;
      }
      set
      {
        SetProperty(ref _id, value);
      }
    }

    /// <summary>
    /// StringLength caps Name at six characters; the indexer only checks that it is not null or
    /// empty.
    /// </summary>
    [StringLength(6)]
    public virtual string Name
    {
      get
      {
        return _name;
      }
      set
      {
        SetProperty(ref _name, value);
      }
    }

    public virtual int BaudRate
    {
      get
      {
        return _baudRate;
      }
      set
      {
        SetProperty(ref _baudRate, value);
      }
    }

    public virtual int ParityValue
    {
      get
      {
        return _parityValue;
      }
      set
      {
        SetProperty(ref _parityValue, value);
      }
    }

    /// <summary>
    /// The setter assigns through ParityValue, so that property's SetProperty path runs before the
    /// Parity change is raised. Casting an int to an enum never throws, so any stored integer reads
    /// back, even one that names no Parity member.
    /// </summary>
    public virtual Parity Parity
    {
      get
      {
        return (Parity)ParityValue;
      }

      set
      {
        if (ParityValue == (int)value) return;
        ParityValue = (int)value;
        RaisePropertyChanged(() => Parity);
      }
    }

    public virtual int DataBits
    {
      get
      {
        return _dataBits;
      }
      set
      {
        SetProperty(ref _dataBits, value);
      }
    }

    public virtual int StopBitsValue
    {
      get
      {
        return _stopBitsValue;
      }
      set
      {
        SetProperty(ref _stopBitsValue, value);
      }
    }

    /// <summary>
    /// This setter writes _stopBitsValue directly, so the StopBitsValue property's SetProperty path
    /// is not used and only the StopBits change is raised.
    /// </summary>
    public virtual StopBits StopBits
    {
      get
      {
        return (StopBits)_stopBitsValue;
      }

      set
      {
        if (_stopBitsValue == (int)value) return;
        _stopBitsValue = (int)value;
        RaisePropertyChanged(() => StopBits);
      }
    }

    public virtual string LastEditor { get; set; }

    public virtual DateTime LastEditDate { get; set; }
    #region [ Not Mapped ]

    public override bool IsValid
    { 
      get
      {
        return _errors.Count == 0;
      }
    } 
    #endregion

    #endregion
    #region [ Methods ]

    public override string ToString()
    {
      return Name;
    }
    #endregion
    #region [ IDataErrorInfo Implementation ] 

    /// <summary>
    /// Checks Id, Name and BaudRate; any other column returns null. For example, BaudRate 0 gives
    /// the baud-rate message, and IsValid stays false until BaudRate is queried again with a
    /// positive value.
    /// </summary>
    public override string this[string columnName]
    {
      get
      {
        string result = null;

        #region [ Clear Previous Errors ]

        // Dropping the old entry first lets a column that now passes lose its message and keeps
        // the Add below from meeting an existing entry.
        if (_errors.ContainsKey(columnName))
          _errors.Remove(columnName);

        #endregion

        #region [ Validate Rules ]

        switch (columnName) // Which Property?
        {
          case nameof(Id): // Field cannot be EMPTY!
            if (Id == Guid.Empty)
              result = Resources.ModuleStrings.serialPortIdValidateIsEmpty;
            break;

          case nameof(Name): // Field cannot be NULL or EMPTY!
            if (string.IsNullOrEmpty(Name))
              result = Resources.ModuleStrings.serialPortNameValidateIsEmpty;
            break;
                    case nameof(BaudRate): // Field must be greater than zero!
                        if (BaudRate <= 0)
                            result = Resources.ModuleStrings.serialPortBaudRateValidateIsEmpty;
                        break;
                default: break;
        }
        #endregion

        #region [ Add Error If Any To Error Collection For This Column ]

        if (!string.IsNullOrEmpty(result))
          _errors.Add(columnName, result);

        #endregion
        // Yet determine if the entire object is valid, in other words, are ALL of its
        // properties valid. If all properties are valid then the object IsValid (Mr Watson!)

        RaisePropertyChanged(() => IsValid);
        return result;
      }

    }

    #endregion

  }

}
