/*
 * Declares the application's Prism pub/sub events. Each is an empty PubSubEvent subclass whose
 * type is the event's identity and whose type argument is the payload. Publishers and subscribers
 * fetch the same shared instance through the event aggregator's GetEvent with this type, then call
 * Publish or Subscribe with a payload of the declared type. Because identity comes from the class,
 * two events with the same payload stay separate channels.
 */
namespace DraraLix.Common.Events {
    using System;
    using Messages;
    using System.Collections.ObjectModel;
    using DataLayer.DataClasses;
    using Infragistics.Controls.Menus;
    using Microsoft.Practices.Prism.PubSubEvents;

    /// <summary>
    /// Most events carry a message class from the Messages namespace; the rest carry data classes,
    /// strings, an Exception or a bare Object.
    /// </summary>
    public class CurrentObservationChangedEvent : PubSubEvent<CurrentObservationChangedMessage> {
    }

    public class ShowPowerQualityEvent : PubSubEvent<Source> {
    }

    public class ShowSetLimitEvent : PubSubEvent<ShowSetLimitMessage> {
    }

    public class ShowAddCommentEvent : PubSubEvent<ShowAddCommentMessage> {
    }

    /// <summary>
    /// A String payload like this one, or CurrentGroupChangedEvent's, is not checked or parsed
    /// here; its meaning is set by whoever publishes it.
    /// </summary>
    public class ShowScopeAndTenMsGraphEvent : PubSubEvent<String> {
    }

    public class CurrentScreenChangedEvent : PubSubEvent<CurrentScreenChangedMessage> {
    }

    /// <summary>
    /// Object payloads, here and in the other Object-typed events, only signal that something
    /// happened. Subscribers get whatever object the publisher passes, possibly null.
    /// </summary>
    public class RefreshScreensEvent : PubSubEvent<Object> {
    }

    public class ShowScreenDetailsEvent : PubSubEvent<ShowScreenDetailsMessage> {
    }

    public class ShowPopupGraphEvent : PubSubEvent<ShowPopupGraphMessage> {
    }

    public class ShowChannelSelectionEvent : PubSubEvent<ShowChannelSelectionMessage> {
    }

    public class ShowReportPreviewEvent : PubSubEvent<ShowReportPreviewMessage> {
    }

    public class ShowReportDesignEvent : PubSubEvent<ShowReportDesignMessage> {
    }

    public class ShowGroupDetailsEvent : PubSubEvent<ShowGroupDetailsMessage> {
    }

    public class CurrentGroupChangedEvent : PubSubEvent<String> {
    }

    public class SerialPortsChangedEvent : PubSubEvent<Object> {
    }

    public class ShowActionLineDetailsEvent : PubSubEvent<ShowActionLineDetailsMessage> {
    }

    public class ActionsChangedEvent : PubSubEvent<DataLayer.DataClasses.Action> {
    }

    public class ShowScadaDesignerEvent : PubSubEvent<Object> {
    }

    public class RaiseSuccessEvent : PubSubEvent<SuccessMessage> {
    }

    public class RaiseNotifyEvent : PubSubEvent<NotifyMessage> {
    }

    /// <summary>
    /// This event carries a raw Exception, while RaiseErrorMessage below carries an ErrorMessage;
    /// subscribers of one do not receive the other.
    /// </summary>
    public class RaiseErrorException : PubSubEvent<Exception> {
    }

    public class RaiseErrorMessage : PubSubEvent<ErrorMessage> {
    }

    public class ConfirmationRequestEvent :
        PubSubEvent<ConfirmationMessage> {
    }

    /// <summary>
    /// Shares its payload type with ConfirmationRequestEvent but is a separate event, so a
    /// subscription to one sees nothing published on the other.
    /// </summary>
    public class ReloadSettingsEvent : PubSubEvent<ConfirmationMessage> {
    }

    public class OverviewMenuItemsUpdatedEvent : PubSubEvent<Object> {
    }

    public class EnergyManagementMenuItemsUpdatedEvent : PubSubEvent<Object> {
    }

    public class PowerQualityMenuItemsUpdatedEvent : PubSubEvent<Object> {
    }

    public class ScadaMenuItemsUpdatedEvent : PubSubEvent<Object> {
    }

    /// <summary>
    /// The payload is a collection of Infragistics menu items, so subscribers need that UI library.
    /// </summary>
    public class ToolbarMenuItemsUpdatedEvent :
        PubSubEvent<ObservableCollection<XamMenuItem>
            > {
    }

    public class ShowVideoEvent : PubSubEvent<Object> {
    }

    public class ShowDefaultCursorEvent : PubSubEvent<Object> {
    }

    public class ShowWaitCursorEvent : PubSubEvent<Object> {
    }

    public class ShowSaveFileDialogEvent : PubSubEvent<SaveFileMessage> {
    }

    public class ShowInputBoxEvent : PubSubEvent<ShowInputBoxMessage> {
    }

    /// <summary>
    /// This is distinct from RefreshScreensEvent above despite the similar name; each has its own
    /// subscribers.
    /// </summary>
    public class RefreshScreenEvent : PubSubEvent<Object> {
    }

    public class ScheduleJobEvent : PubSubEvent<ScheduleJobMessage> {
    }

    public class ShowEnergyManagementEvent : PubSubEvent<SelectionGroup> {
    }

    public class ShowOverviewEvent : PubSubEvent<Group> {
    }

    public class ShowOpcServersEvent : PubSubEvent<SelectOpcServerMessage> {
    }

    public class ShowOpcItemsEvent : PubSubEvent<SelectOpcItemMessage> {
    }

    public class ShowSmartcontrolItemsEvent : PubSubEvent<SelectSmartcontrolItemMessage> {
    }

    public class ShowChannelDetailsEvent : PubSubEvent<ShowChannelDetailsMessage> {
    }

    public class CurrentSourceChangedEvent : PubSubEvent<CurrentSourceChangedMessage> {
    }

    public class SourcesChangedEvent : PubSubEvent<SourcesChangedMessage> {
    }

    public class SourceDeletedEvent : PubSubEvent<SourceDeletedMessage> {
    }

    public class ChannelsChangedEvent : PubSubEvent<ChannelsChangedMessage> {
    }

    public class ShowSourceWizardEvent : PubSubEvent<ShowSourceWizardMessage> {
    }

    public class UnSelectChannelsEvent : PubSubEvent<Object> {
    }

    public class CloseAddSourceWizard : PubSubEvent<Object> {
    }
}
