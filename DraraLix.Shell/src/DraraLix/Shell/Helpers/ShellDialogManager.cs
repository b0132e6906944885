/*
 * Turns Prism event-aggregator messages into modal WPF dialogs. The constructor subscribes one
 * handler per message type; each handler builds its dialog from the message and blocks on
 * ShowDialog. Only a confirmed dialog runs the message's callback, with the chosen file name or
 * the entered text. Any exception is logged with its context and rethrown.
 */
using System;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Unity;
using DraraLix.Shell.ViewModels; 
using DraraLix.Common.Messages;
using DraraLix.Common.Events;
using DraraLix.Common.Logging;
using Microsoft.Win32;
using System.ComponentModel; 
using DraraLix.Common.Views;


namespace DraraLix.Shell.Helpers
{
    /// <summary>
    /// Listens on the event aggregator for dialog requests and shows each dialog modally, answering
    /// through the callback that came with the request.
    /// </summary>
    public class ShellDialogManager
    {

        /// <summary>
        /// Subscribe with default options runs the handlers on the publishing thread and holds only
        /// a weak reference to this instance, so the manager must stay referenced elsewhere to keep
        /// receiving events.
        /// </summary>
        public ShellDialogManager(IUnityContainer uc)
        {

            IEventAggregator ev = uc.Resolve<IEventAggregator>();
            ev.GetEvent<ShowSaveFileDialogEvent>().Subscribe(ShowSaveFileDialog);
            ev.GetEvent<ShowInputBoxEvent>().Subscribe(ShowInputBox);
        }

        private void ShowSaveFileDialog(SaveFileMessage mesg)
        {
            SaveFileDialog child = null;
            try
            {
                child = new SaveFileDialog();
                child.Filter = mesg.Filter;
                child.Title = mesg.Title;
                child.FileName = mesg.FileName;

                bool? dlgreturn = child.ShowDialog();
                // ShowDialog returns null, false or true; only true runs the callback, so a
                // cancelled dialog leaves the callback uncalled.
                if (dlgreturn.HasValue && dlgreturn.Value == true)
                {
                    mesg.Callback(child.FileName);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, this, mesg, child);
                throw;
            }
        }

        private void ShowInputBox(ShowInputBoxMessage mesg)
        {

            try
            {
                var child = new GeneralInputBox(mesg.Title,mesg.Title,mesg.Message);
                // The callback runs from the Closed handler, once DialogResult is final, rather
                // than after ShowDialog returns; the value ShowDialog returns is not used.
                child.Closed += (s, e) => 
                                    {
                                        try
                                        {
                                            bool? dlgreturn = child.DialogResult;
                                            if (dlgreturn.HasValue && dlgreturn.Value == true)
                                            {
                                                mesg.Callback(child.GetResult());
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Logger.LogException(ex, this, s, e);
                                            throw;
                                        }
                                    };
                bool? res = child.ShowDialog();

            }
            catch (Exception ex)
            {
                Logger.LogException(ex, this, mesg);
                throw;
            }
        }
    }
}
