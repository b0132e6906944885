using System;

namespace DraraLix.Scheduling.Jobs
{
    /// <summary>
    /// The user working with the client: the Windows login.
    /// </summary>
    public class UserManager
    {
        private static readonly UserManager _instance = new UserManager();

        public static UserManager Instance { get { return _instance; } }

        public string LoginName { get { return Environment.UserName; } }
    }
}
