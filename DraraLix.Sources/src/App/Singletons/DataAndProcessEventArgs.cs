/*
 * Two event-argument types: one carries a string-to-string value map with an optional failure, the
 * other a process with an optional failure and a continue flag. Both take their values in the
 * constructor and expose them through getters, and ShouldContinue is the only property with a
 * public setter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace App.Singletons
{
  internal sealed class DataEventArgs : EventArgs
  {
    internal Dictionary<string, string> values;
    internal Exception failure;
    internal DataEventArgs(Dictionary<string, string> values, Exception failure)
    {
      this.values = values;
      this.failure = failure;
    }
    public Dictionary<string, string> Values
    {
      get { return this.values; }
    }
    public Exception Failure
    {
      get { return this.failure; }
    }
  }
  internal sealed class ProcessEventArgs : EventArgs
  {
    internal Process process;
    internal Exception processFailure;
    /// <summary>
    /// Starts as true, so a handler that never sets ShouldContinue leaves it true.
    /// </summary>
    internal bool shouldContinue = true;
    internal ProcessEventArgs(Process process, Exception failure)
    {
      this.process = process;
      this.processFailure = failure;
    }
    public Process Process
    {
      get { return this.process; }
    }
    public Exception ProcessFailure
    {
      get { return this.processFailure; }
    }
    public bool ShouldContinue
    {
      get
      {
        return this.shouldContinue;
      }
      set
      {
        this.shouldContinue = value;
      }
    }
  }
}
