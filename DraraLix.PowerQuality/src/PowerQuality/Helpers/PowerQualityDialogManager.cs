/*
 * Listens on the event aggregator for two show-dialog messages and answers each by opening a modal
 * view whose data context is the message itself. A new context object per call holds that view and
 * message, so that its Closed handler can read the view's DialogResult and, only when it is true,
 * pass the message back to its own Callback. Every stage reports an exception through
 * ExceptionHandler and then rethrows it.
 */
namespace DraraLix.PowerQuality.Helpers
{
    using Microsoft.Practices.Prism.PubSubEvents;
    using Microsoft.Practices.Unity;
    using DraraLix.Common.Events;
    using DraraLix.Common.Messages;
    using DraraLix.PowerQuality.Views;
    using Support;
    using System;

    public class PowerQualityDialogManager
    {
        public PowerQualityDialogManager(IUnityContainer uc)
        {
            IEventAggregator aggregator = uc.Resolve<IEventAggregator>();
            // Prism subscribes these delegates weakly by default, so this instance stays reachable
            // only while something else holds it, such as the container registration made by the
            // module initializer.
            aggregator.GetEvent<ShowSetLimitEvent>().Subscribe(new Action<ShowSetLimitMessage>(this.ShowSetLimit));
            // The returned token is not kept, so the handler is never unsubscribed.
            aggregator.GetEvent<ShowAddCommentEvent>().Subscribe(new Action<ShowAddCommentMessage>(this.ShowAddComment));
        }

        private void ShowAddComment(ShowAddCommentMessage message)
        {
            // The view is declared outside the try so the catch can report whatever was built; it
            // is still null if the failure happens before construction.
            AddCommentView view = null;
            try
            {
                AddCommentContext context = new AddCommentContext();
                context.message = message;
                view = new AddCommentView();
                // The view binds straight to the message, so edits made in the dialog land in the
                // same object the callback later receives.
                view.DataContext = context.message;
                context.child = view;
                // The handler must be attached before ShowDialog, which blocks until the window
                // closes.
                context.child.Closed += new EventHandler(context.OnAddCommentClosed);
                context.child.ShowDialog();
            }
            catch (Exception exception)
            {
                ExceptionHandler.Report(exception, this, message, view);
                // A bare throw keeps the original stack trace and lets the failure reach the code
                // that published the event.
                throw;
            }
        }

        private void ShowSetLimit(ShowSetLimitMessage message)
        {
            SetLimitView view = null;
            try
            {
                SetLimitContext context = new SetLimitContext();
                context.message = message;
                view = new SetLimitView();
                view.DataContext = context.message;
                context.child = view;
                context.child.Closed += new EventHandler(context.OnSetLimitClosed);
                context.child.ShowDialog();
            }
            catch (Exception exception)
            {
                ExceptionHandler.Report(exception, this, message, view);
                throw;
            }
        }

        /// <summary>
        /// Created once per dialog, so each Closed handler sees only its own view and message.
        /// </summary>
        internal sealed class SetLimitContext
        {
            public SetLimitView child;
            public ShowSetLimitMessage message;

            public void OnSetLimitClosed(object s, EventArgs e)
            {
                try
                {
                    bool? dialogResult = this.child.DialogResult;
                    // A null DialogResult, as when the window is closed without setting it, counts
                    // the same as false: no callback.
                    if (dialogResult.HasValue && dialogResult.Value)
                    {
                        this.message.Callback(this.message);
                    }
                }
                catch (Exception exception)
                {
                    ExceptionHandler.Report(exception, this, s, e);
                    throw;
                }
            }
        }

        internal sealed class AddCommentContext
        {
            public AddCommentView child;
            public ShowAddCommentMessage message;

            public void OnAddCommentClosed(object s, EventArgs e)
            {
                try
                {
                    bool? dialogResult = this.child.DialogResult;
                    // Same rule as the set-limit dialog: only an explicit true leads to the
                    // callback.
                    bool accepted;
                    if (dialogResult.HasValue)
                    {
                        accepted = dialogResult.Value;
                    }
                    else
                    {
                        accepted = false;
                    }
                    if (accepted)
                    {
                        this.message.Callback(this.message);
                    }
                }
                catch (Exception exception)
                {
                    ExceptionHandler.Report(exception, this, s, e);
                    throw;
                }
            }
        }
    }
}
