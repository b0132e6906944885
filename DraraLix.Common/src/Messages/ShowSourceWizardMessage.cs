/*
 * Carries a Group, an optional Source and a callback that takes a Device, all fixed after
 * construction by private setters. The two constructors differ only in whether a Source is
 * supplied.
 */
using System;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.Common.Messages
{
    public class ShowSourceWizardMessage
    {
        //
        // Constructeur
        //
        public ShowSourceWizardMessage(Group group, Action<Device> callback)
        {
            Group = group;
            Callback = callback;
        }

        /// <summary>
        /// This overload stores the given Source, whereas the two-argument constructor leaves
        /// Source null.
        /// </summary>
        public ShowSourceWizardMessage(Group group, Source source, Action<Device> callback)
        {
            Group = group;
            Source = source;
            Callback = callback;
        }

        //
        // Fonctions propriétés
        //
        public Group Group { get; private set; }

        public Source Source { get; private set; }

        public Action<Device> Callback { get; private set; }
    }
}
