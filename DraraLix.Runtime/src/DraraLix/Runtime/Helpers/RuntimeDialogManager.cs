/*
 * Opens modal dialogs when events are published on the Prism event aggregator: limit settings,
 * adding a comment, choosing a save path and a general text input. The constructor resolves the
 * aggregator from the Unity container and subscribes one handler per event, so events published
 * before this object exists open nothing. Each handler shows its dialog modally and calls the
 * message's Callback only when the dialog reports success.
 */
using System;
using Microsoft.Practices.Prism.PubSubEvents;
using System.Windows;
using Microsoft.Win32;
using DraraLix.Common.Messages;
using DraraLix.Common.Events;
using DraraLix.Runtime.Views;
using DraraLix.Common.Helpers;
using DraraLix.Common.Views;
using Microsoft.Practices.Unity;

namespace DraraLix.Runtime.Helpers
{
    public class RuntimeDialogManager
    {
        /// <summary>
        /// Subscription happens only here, so the manager has to be constructed before any of the
        /// four events can be handled.
        /// </summary>
        public RuntimeDialogManager(IUnityContainer uc)
        {
            IEventAggregator aggregator = uc.Resolve<IEventAggregator>();

            aggregator
                .GetEvent<ShowSetLimitEvent>()
                .Subscribe(ShowSetLimit);

            aggregator
                .GetEvent<ShowAddCommentEvent>()
                .Subscribe(ShowAddComment);


            aggregator.GetEvent<ShowSaveFileDialogEvent>().Subscribe(ShowSaveFileDialog);

            aggregator
                .GetEvent<ShowInputBoxEvent>()
                .Subscribe(ShowInputBox);
            
        }

        /// <summary>
        /// Callback receives the same message object the view was built from, not a separate result
        /// value.
        /// </summary>
        private void ShowSetLimit(ShowSetLimitMessage message)
        {
            SetLimitView view = new SetLimitView(message);

            // The handler is attached before ShowDialog, which blocks until the window closes, so
            // the callback runs before this method returns.
            view.Closed += (s, e) =>
                {

                    // A null DialogResult (window closed without setting it) and false are both
                    // treated as cancel, so Callback is skipped.
                    bool? result = view.DialogResult;
                    if (result != null && (bool)result)
                    {
                        message.Callback(message);
                    }
                };

            view.ShowDialog();
        }

        private void ShowAddComment(ShowAddCommentMessage message)
        {
            AddCommentView view = new AddCommentView(message);

            view.Closed += (s, e) =>
            {

                bool? result = view.DialogResult;
                if (result != null && (bool)result)
                {
                    message.Callback(message);
                }
            };

            view.ShowDialog();
        }

        private void ShowSaveFileDialog(SaveFileMessage mesg)
        {
            SaveFileDialog dlg = new SaveFileDialog();

            dlg.Filter = mesg.Filter;
            dlg.Title = mesg.Title;
            dlg.FileName = mesg.FileName;

            // ShowDialog returns a nullable bool, and null is treated the same as cancel.
            if (dlg.ShowDialog() ?? false)
            {                
                // The chosen path goes back through the requester's callback.
                mesg.Callback(dlg.FileName);
            }
        }

        private void ShowInputBox(ShowInputBoxMessage mesg)
        {
           // The entered value is read from the box after the dialog closes and handed to the
           // requester's callback.
           GeneralInputBox child = new GeneralInputBox(mesg.Title, mesg.Title, mesg.Message);
           
           child.Closed += (s, e) =>
           {
               bool? result = child.DialogResult;
               if (result != null && (bool)result)
               {
                   mesg.Callback(child.GetResult()); 
               }
           };

           child.ShowDialog();
        }
        
    }
}
