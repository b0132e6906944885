/*
 * Event arguments reporting whether an operation succeeded, with the exception if there was one;
 * both values are fixed by the constructor and exposed read-only.
 */
using System;

using Opc.Da;

namespace App.Singletons
{
  internal sealed class ResultEventArgs : EventArgs
  {
    internal bool resultSucceeded;
    internal Exception resultError;
    public ResultEventArgs(bool succeeded, Exception error)
    {
      this.resultSucceeded = succeeded;
      this.resultError = error;
    }
    public bool Succeeded
    {
      get { return this.resultSucceeded; }
    }
    public Exception Error
    {
      get { return this.resultError; }
    }
  }
}
