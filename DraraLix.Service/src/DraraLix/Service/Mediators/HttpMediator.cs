/*
 * A Mediator for a Source that supports no collection. Receive always throws
 * NotSupportedException, which is logged with the requested channels and rethrown, while Stop
 * always returns true.
 */
namespace DraraLix.Service.Mediators
{
    using System;
    using System.Collections.Generic;
    using DraraLix.DataLayer.DataClasses;
    using Support;

    internal sealed class HttpMediator : Mediator
    {
        public HttpMediator(Source source) : base(source)
        {
        }

        #region Methods

        public override bool Receive(List<Channel> channelsToCollect)
        {
            try
            {
                throw new NotSupportedException();
            }
            catch (Exception exception)
            {
                ExceptionLogger.DebugErrorStringToFile(exception, new object[] { this, channelsToCollect });
                throw;
            }
        }

        /// <summary>
        /// This class holds no state of its own, so there is nothing to stop before reporting
        /// success.
        /// </summary>
        public override bool Stop()
        {
            try
            {
                return true;
            }
            catch (Exception exception)
            {
                ExceptionLogger.DebugErrorStringToFile(exception, new object[] { this });
                throw;
            }
        }

        #endregion Methods
    }
}
