/*
 * Event data for a login outcome, carrying a string-to-string user info dictionary and an
 * exception. The constructor keeps the dictionary reference itself, so later changes to that
 * dictionary show through UserInfo.
 */
using System;
using System.Collections.Generic;

namespace DraraLix.Resources.Classes
{
    internal sealed class LoginEventArgs : EventArgs
    {
        Dictionary<string, string> _UserInfo;
        Exception _Exception;

        public Dictionary<string, string> UserInfo
        {
            get { return _UserInfo; }
        }

        public Exception Exception
        {
            get { return _Exception; }
        }


        internal LoginEventArgs(Dictionary<string,string> UserInfo, Exception exception)
        {
            _UserInfo = UserInfo;
            _Exception = exception;
        }
    }
}
