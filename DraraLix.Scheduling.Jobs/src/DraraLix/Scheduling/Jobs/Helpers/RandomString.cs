using System;

namespace DraraLix.Scheduling.Jobs.Helpers
{
    /// <summary>
    /// A new unique string of letters and digits for job and trigger names.
    /// </summary>
    public static class RandomString
    {
        public static string Get()
        {
            return Guid.NewGuid().ToString("N");
        }
    }
}
