// Stand-in for Quartz.NET 2.x JobDataMap: a job's named values. An absent key reads as null; the typed
// getters convert the stored value and raise InvalidCastException when it does not convert.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Quartz
{
    [Serializable]
    public class JobDataMap : Dictionary<string, object>
    {
        public JobDataMap() { }

        public JobDataMap(IDictionary<string, object> map) : base(map) { }

        public new object this[string key]
        {
            get { object value; return TryGetValue(key, out value) ? value : null; }
            set { base[key] = value; }
        }

        public void Put(string key, object value)
        {
            base[key] = value;
        }

        public string GetString(string key)
        {
            object obj = this[key];
            try { return (string)obj; }
            catch (Exception) { throw new InvalidCastException("Identified object is not a String."); }
        }

        public int GetInt(string key)
        {
            object obj = this[key];
            try { return Convert.ToInt32(obj, CultureInfo.InvariantCulture); }
            catch (Exception) { throw new InvalidCastException("Identified object is not an Integer."); }
        }

        public bool GetBoolean(string key)
        {
            object obj = this[key];
            try { return Convert.ToBoolean(obj, CultureInfo.InvariantCulture); }
            catch (Exception) { throw new InvalidCastException("Identified object is not a Boolean."); }
        }

        public DateTime GetDateTime(string key)
        {
            object obj = this[key];
            try { return Convert.ToDateTime(obj, CultureInfo.InvariantCulture); }
            catch (Exception) { throw new InvalidCastException("Identified object is not a DateTime."); }
        }

        public TimeSpan GetTimeSpan(string key)
        {
            object obj = this[key];
            try { return (TimeSpan)obj; }
            catch (Exception) { throw new InvalidCastException("Identified object is not a TimeSpan."); }
        }
    }
}
