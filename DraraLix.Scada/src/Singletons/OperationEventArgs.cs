/*
 * Event-argument classes carry outcomes between parts of the program: completion and retry flags,
 * exceptions, web requests and string maps. The property-grid helpers in DraraLix.Scada.Classes
 * read Action, Channel and Source rows through a DraraLixDbContext that is created per call and
 * disposed before returning. Those rows are copied into the Action and DataSource view objects,
 * which the combo-box editors and items sources hand to the grid. Outside their constructors, the
 * Classes members wrap their bodies in a catch that passes the exception and the current locals to
 * ExceptionLogger.Log, then rethrows with `throw;` so the original stack trace is kept.
 */
namespace Singletons
{
    using System;

    /// <summary>
    /// Outcome of an operation: flags, a failure exception and three message strings. The flags and
    /// exception are internal fields, so code in this assembly can set them while outside code only
    /// reads IsCompleted and FailureCause.
    /// </summary>
    internal sealed class OperationEventArgs : EventArgs
    {
        internal bool CompletedFlag;
        internal bool RetryableFlag;
        internal bool HandledFlag;
        internal Exception FailureException;
        public string StatusMessage;
        public string DetailMessage;
        public string SourceName;
        /// <summary>
        /// These are static, so ShowDialogs and LogErrors read and write one value shared by every
        /// instance; setting either on one args object changes it for all others. Both start as
        /// true.
        /// </summary>
        internal static bool ShowDialogsDefault = true;
        internal static bool LogErrorsDefault = true;

        public OperationEventArgs()
        {
        }

        public bool IsCompleted
        {
            get
            {
                return this.CompletedFlag;
            }
        }

        public bool IsRetryable
        {
            get
            {
                return this.RetryableFlag;
            }
            set
            {
                this.RetryableFlag = value;
            }
        }

        public bool IsHandled
        {
            get
            {
                return this.HandledFlag;
            }
            set
            {
                this.HandledFlag = value;
            }
        }

        public Exception FailureCause
        {
            get
            {
                return this.FailureException;
            }
        }

        public bool ShowDialogs
        {
            get
            {
                return ShowDialogsDefault;
            }
            // Writes the static default, not per-instance state, so the new value also applies to
            // args objects created later.
            set
            {
                ShowDialogsDefault = value;
            }
        }

        public bool LogErrors
        {
            get
            {
                return LogErrorsDefault;
            }
            set
            {
                LogErrorsDefault = value;
            }
        }
    }
}

namespace DraraLix.Scada.Classes
{
    using Singletons;
    using DraraLix.DataLayer.EfClasses;
    using System;
    using System.Collections.Generic;
    using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
    using DataAction = DraraLix.DataLayer.DataClasses.Action;

    /// <summary>
    /// Supplies the Xceed PropertyGrid item list for actions. It produces one Action per DataAction
    /// row, with Id set to the row id as text and Description set to the row's Name.
    /// </summary>
    public class ActionItemsSource : IItemsSource
    {
        public ActionItemsSource()
        {
        }

        public ItemCollection GetValues()
        {
            ItemCollection result = default;
            DraraLixDbContext dbContext = default;
            DataAction dataAction = default;
            Action action = default;

            try
            {
                result = new ItemCollection();

                // A new context is opened on each call and disposed in the finally below, even if
                // enumeration throws. The returned collection therefore holds only plain Action
                // copies, not tracked entities.
                dbContext = new DraraLixDbContext();
                try
                {
                    // The explicit enumerator is what runs the query, streaming rows while the
                    // context is open. Its own finally disposes it before the context is disposed.
                    IEnumerator<DataAction> enumerator = ((IEnumerable<DataAction>)dbContext.Set<DataAction>()).GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            dataAction = enumerator.Current;

                            action = new Action();
                            // InvariantCulture keeps the id text free of culture formatting; for
                            // example, id 42 becomes "42". ActionEditor later matches actions by
                            // comparing these Id strings.
                            action.Id = dataAction.Id.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            action.Description = dataAction.Name;
                            result.Add(action);
                        }
                    }
                    finally
                    {
                        if (enumerator != null)
                        {
                            enumerator.Dispose();
                        }
                    }
                }
                finally
                {
                    if (dbContext != null)
                    {
                        dbContext.Dispose();
                    }
                }

                return result;
            }
            catch (Exception exception)
            {
                // The locals are logged in their current state, so a failure mid-enumeration
                // records the partly filled result and the last row read.
                ExceptionLogger.Log(exception, this, result, dbContext, dataAction, action);
                throw;
            }
        }
    }
}

namespace DraraLix.Scada.Classes
{
    using Singletons;
    using System;

    /// <summary>
    /// Id and description pair offered for selection. Id is text, not the numeric key, so other
    /// code compares actions by Id string rather than by reference.
    /// </summary>
    public class Action
    {
        private string id;
        private string description;

        public Action()
        {
        }

        public string Id
        {
            get
            {
                try
                {
                    return this.id;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Log(exception, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.id = value;
                }
                catch (Exception exception)
                {
                    // Setters log the incoming value along with the instance, so a failed
                    // assignment records what was being set.
                    ExceptionLogger.Log(exception, this, value);
                    throw;
                }
            }
        }

        public string Description
        {
            get
            {
                try
                {
                    return this.description;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Log(exception, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.description = value;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Log(exception, this, value);
                    throw;
                }
            }
        }

        public string Display
        {
            get
            {
                try
                {
                    // Joins Id, a cached resource string, Description and a second cached resource
                    // string. string.Concat treats a null part as empty, so an unset Id or
                    // Description simply drops out.
                    return string.Concat(this.Id, EmbeddedResourceCache.GetString(1), this.Description, EmbeddedResourceCache.GetString(6));
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Log(exception, this);
                    throw;
                }
            }
        }

        /// <summary>
        /// Builds exactly the same text as Display, so the two stay identical only if both are
        /// edited together.
        /// </summary>
        public override string ToString()
        {
            try
            {
                return string.Concat(this.Id, EmbeddedResourceCache.GetString(1), this.Description, EmbeddedResourceCache.GetString(6));
            }
            catch (Exception exception)
            {
                ExceptionLogger.Log(exception, this);
                throw;
            }
        }
    }
}

namespace Singletons
{
    using System;
    using System.Net;

    /// <summary>
    /// Pairs an HttpWebRequest with the exception it raised, if any. Both are set once in the
    /// constructor and exposed through read-only properties, though the internal fields remain
    /// writable within the assembly.
    /// </summary>
    internal sealed class WebRequestEventArgs : EventArgs
    {
        internal HttpWebRequest WebRequest;
        internal Exception RequestException;

        internal WebRequestEventArgs(HttpWebRequest request, Exception exception)
        {
            this.WebRequest = request;
            this.RequestException = exception;
        }

        public HttpWebRequest Request
        {
            get
            {
                return this.WebRequest;
            }
        }

        public Exception RequestFailure
        {
            get
            {
                return this.RequestException;
            }
        }
    }
}

namespace DraraLix.Scada.Classes
{
    using Singletons;
    using DraraLix.DataLayer.EfClasses;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using Xceed.Wpf.Toolkit.PropertyGrid;
    using Xceed.Wpf.Toolkit.PropertyGrid.Editors;
    using DataAction = DraraLix.DataLayer.DataClasses.Action;

    /// <summary>
    /// PropertyGrid editor for an Action property. It builds a ComboBox over the actions loaded
    /// from the database and binds the selected item back to the property.
    /// </summary>
    public class ActionEditor : ITypeEditor
    {
        public ActionEditor()
        {
        }

        public FrameworkElement ResolveEditor(PropertyItem propertyItem)
        {
            List<Action> collection = default;
            ComboBox comboBox = default;
            int selectedIndex = default;
            Binding binding = default;
            ComboBox comboBox2 = default;

            try
            {
                // The actions are loaded fresh on each ResolveEditor call, so each editor gets the
                // current table rows as new Action objects.
                collection = this.GetValues();

                comboBox2 = new ComboBox();
                comboBox2.ItemsSource = collection;
                comboBox2.DisplayMemberPath = EmbeddedResourceCache.GetString(9);
                // This ties the combo's selection to the current item of the collection view over
                // the list.
                comboBox2.IsSynchronizedWithCurrentItem = new bool?(true);

                comboBox = comboBox2;
                // Index 0 is used when the property holds no Action, so the first loaded action is
                // preselected.
                selectedIndex = 0;
                Action selected = (Action)propertyItem.Value;
                if (selected != null)
                {
                    // The match is by Id string because the property's Action is a different
                    // instance from those just loaded. For example, value Id "7" against list Ids
                    // "3" and "7" gives index 1; no match gives -1, which leaves nothing selected.
                    selectedIndex = collection.FindIndex(item => string.Equals(item.Id, selected.Id));
                }
                comboBox.SelectedIndex = selectedIndex;

                // The binding path comes from the resource cache. It is resolved against the
                // PropertyItem itself, because Source is the item, not its value.
                binding = new Binding(EmbeddedResourceCache.GetString(24));
                binding.Source = propertyItem;
                // These two settings make setter exceptions and IDataErrorInfo errors show up as
                // validation errors on the combo.
                binding.ValidatesOnExceptions = true;
                binding.ValidatesOnDataErrors = true;
                // Read-only properties get OneWay, so picking an entry never writes back to them.
                binding.Mode = propertyItem.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;

                // The binding is attached after SelectedIndex is set, so the initial index comes
                // from the Id match above.
                comboBox.SetBinding(Selector.SelectedItemProperty, binding);

                return comboBox;
            }
            catch (Exception exception)
            {
                ExceptionLogger.Log(exception, this, propertyItem, collection, comboBox, selectedIndex, binding, comboBox2);
                throw;
            }
        }

        private List<Action> GetValues()
        {
            List<Action> list = default;
            DraraLixDbContext dbContext = default;
            try
            {
                list = new List<Action>();

                dbContext = new DraraLixDbContext();
                try
                {
                    // AddRange runs the query here, while the context is still open, and the
                    // projection reads only Id and Name. A deferred query would fail after
                    // the Dispose below.
                    list.AddRange(dbContext.Set<DataAction>().Select(x => new Action { Id = x.Id.ToString(), Description = x.Name }));
                }
                finally
                {
                    if (dbContext != null)
                    {
                        dbContext.Dispose();
                    }
                }

                return list;
            }
            catch (Exception exception)
            {
                // Logs the partial list and the context state at the time of the failure.
                ExceptionLogger.Log(exception, this, list, dbContext);
                throw;
            }
        }
    }
}

namespace DraraLix.Scada.Classes
{
    using Singletons;
    using DraraLix.DataLayer.DataClasses;
    using DraraLix.DataLayer.EfClasses;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

    /// <summary>
    /// Items source for channels. The stored value is the channel's integer Id and the shown text
    /// is its Tag. The parameterless GetValues lists every channel; the overload lists only the
    /// channels of one source.
    /// </summary>
    public class ChannelItemsSource : IItemsSource
    {
        public ChannelItemsSource()
        {
        }

        public ItemCollection GetValues()
        {
            ItemCollection result = default;
            DraraLixDbContext dbContext = default;
            Channel channel = default;

            try
            {
                result = new ItemCollection();
                dbContext = new DraraLixDbContext();
                try
                {
                    IEnumerator<Channel> enumerator = ((IEnumerable<Channel>)dbContext.Set<Channel>()).GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            channel = enumerator.Current;
                            // ItemCollection.Add(value, displayName): the grid stores Id and shows
                            // Tag.
                            result.Add(channel.Id, channel.Tag);
                        }
                    }
                    finally
                    {
                        if (enumerator != null)
                        {
                            enumerator.Dispose();
                        }
                    }
                }
                finally
                {
                    if (dbContext != null)
                    {
                        dbContext.Dispose();
                    }
                }

                return result;
            }
            catch (Exception exception)
            {
                ExceptionLogger.Log(exception, this, result, dbContext, channel);
                throw;
            }
        }

        public ItemCollection GetValues(int sourceId)
        {
            ItemCollection result = default;
            DraraLixDbContext dbContext = default;
            Channel channel = default;

            try
            {
                result = new ItemCollection();
                dbContext = new DraraLixDbContext();
                try
                {
                    // The Where filter is part of the query, so only channels whose SourceId
                    // matches are read. A sourceId with no channels yields an empty collection,
                    // not null.
                    IEnumerator<Channel> enumerator = dbContext.Set<Channel>().Where(c => c.SourceId == sourceId).GetEnumerator();
                    try
                    {
                        while (enumerator.MoveNext())
                        {
                            channel = enumerator.Current;
                            result.Add(channel.Id, channel.Tag);
                        }
                    }
                    finally
                    {
                        if (enumerator != null)
                        {
                            enumerator.Dispose();
                        }
                    }
                }
                finally
                {
                    if (dbContext != null)
                    {
                        dbContext.Dispose();
                    }
                }

                return result;
            }
            catch (Exception exception)
            {
                // sourceId is logged too, so a failure can be traced to the source being filtered.
                ExceptionLogger.Log(exception, this, sourceId, result, dbContext, channel);
                throw;
            }
        }
    }
}

namespace DraraLix.Scada.Classes
{
    using Singletons;
    using System;

    /// <summary>
    /// Source and channel pair with both descriptions. SourceId 0 together with ChannelId 0 marks
    /// the entry DataSourceEditor places first to stand for no selection.
    /// </summary>
    public class DataSource
    {
        private int sourceId;
        private string sourceDescription;
        private int channelId;
        private string channelDescription;

        public DataSource()
        {
        }

        public int SourceId
        {
            get
            {
                try
                {
                    return this.sourceId;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Log(exception, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.sourceId = value;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Log(exception, this, value);
                    throw;
                }
            }
        }

        public string SourceDescription
        {
            get
            {
                try
                {
                    return this.sourceDescription;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Log(exception, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.sourceDescription = value;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Log(exception, this, value);
                    throw;
                }
            }
        }

        public int ChannelId
        {
            get
            {
                try
                {
                    return this.channelId;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Log(exception, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.channelId = value;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Log(exception, this, value);
                    throw;
                }
            }
        }

        public string ChannelDescription
        {
            get
            {
                try
                {
                    return this.channelDescription;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Log(exception, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.channelDescription = value;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Log(exception, this, value);
                    throw;
                }
            }
        }

        public string Display
        {
            get
            {
                try
                {
                    // The fixed resource string is returned only when both ids are 0. For example,
                    // SourceId 0 with ChannelId 5 falls through to the description checks.
                    if (this.SourceId == 0)
                    {
                        if (this.ChannelId == 0)
                        {
                            return EmbeddedResourceCache.GetString(51);
                        }
                    }
                    // String == compares by value. Equal descriptions collapse to one label, so
                    // "Pump" and "Pump" give "Pump". Two null descriptions also count as equal,
                    // and then null is returned.
                    if (this.ChannelDescription == this.SourceDescription)
                    {
                        return this.ChannelDescription;
                    }
                    // Otherwise the label is the source description, a cached resource string and
                    // the channel description, joined in that order.
                    return string.Concat(this.SourceDescription, EmbeddedResourceCache.GetString(64), this.ChannelDescription);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Log(exception, this);
                    throw;
                }
            }
        }

        /// <summary>
        /// Repeats Display's logic step for step; change both together.
        /// </summary>
        public override string ToString()
        {
            try
            {
                if (this.SourceId == 0)
                {
                    if (this.ChannelId == 0)
                    {
                        return EmbeddedResourceCache.GetString(51);
                    }
                }
                if (this.ChannelDescription == this.SourceDescription)
                {
                    return this.ChannelDescription;
                }
                return string.Concat(this.SourceDescription, EmbeddedResourceCache.GetString(64), this.ChannelDescription);
            }
            catch (Exception exception)
            {
                ExceptionLogger.Log(exception, this);
                throw;
            }
        }
    }
}

namespace Singletons
{
    using System;

    /// <summary>
    /// Success flag plus an optional error. Both are set in the public constructor and read back
    /// through read-only properties.
    /// </summary>
    internal sealed class StatusEventArgs : EventArgs
    {
        internal bool SucceededFlag;
        internal Exception ErrorValue;

        public StatusEventArgs(bool succeeded, Exception error)
        {
            this.SucceededFlag = succeeded;
            this.ErrorValue = error;
        }

        public bool Succeeded
        {
            get
            {
                return this.SucceededFlag;
            }
        }

        public Exception ErrorDetail
        {
            get
            {
                return this.ErrorValue;
            }
        }
    }
}

namespace DraraLix.Scada.Classes
{
    using Singletons;
    using DraraLix.DataLayer.DataClasses;
    using DraraLix.DataLayer.EfClasses;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using Xceed.Wpf.Toolkit.PropertyGrid;
    using Xceed.Wpf.Toolkit.PropertyGrid.Editors;

    /// <summary>
    /// PropertyGrid editor for DataSource properties. It offers the none entry followed by the
    /// channels of each source, and binds the chosen entry to the property.
    /// </summary>
    public class DataSourceEditor : ITypeEditor
    {
        public DataSourceEditor()
        {
        }

        public FrameworkElement ResolveEditor(PropertyItem propertyItem)
        {
            List<DataSource> collection = default;
            ComboBox comboBox = default;
            int selectedIndex = default;
            Binding binding = default;
            ComboBox comboBox2 = default;

            try
            {
                collection = this.GetValues();

                comboBox2 = new ComboBox();
                comboBox2.ItemsSource = collection;
                comboBox2.DisplayMemberPath = EmbeddedResourceCache.GetString(9);
                comboBox2.IsSynchronizedWithCurrentItem = new bool?(true);
                // The first entry, the none item, is preselected before the current value is
                // matched.
                comboBox2.SelectedIndex = 0;

                comboBox = comboBox2;
                // A null value is replaced with the none item. This writes to the property before
                // any binding exists, so the match below never sees null. GetValues adds the none
                // item before touching the database, so collection[0] always exists.
                if (propertyItem.Value == null)
                {
                    propertyItem.Value = collection[0];
                }
                DataSource selected = (DataSource)propertyItem.Value;
                // Matches on both ids; & on bools gives the same result as &&. For example, value
                // (2, 5) against entries (0, 0) and (2, 5) gives 1, while a pair absent from the
                // list gives -1 and no selection.
                selectedIndex = collection.FindIndex(d => d.SourceId == selected.SourceId & d.ChannelId == selected.ChannelId);
                comboBox.SelectedIndex = selectedIndex;

                binding = new Binding(EmbeddedResourceCache.GetString(24));
                binding.Source = propertyItem;
                binding.ValidatesOnExceptions = true;
                binding.ValidatesOnDataErrors = true;
                binding.Mode = propertyItem.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;

                comboBox.SetBinding(Selector.SelectedItemProperty, binding);

                return comboBox;
            }
            catch (Exception exception)
            {
                ExceptionLogger.Log(exception, this, propertyItem, collection, comboBox, selectedIndex, binding, comboBox2);
                throw;
            }
        }

        /// <summary>
        /// Builds the list in this order: the none item, then sources ordered by Tag, each followed
        /// by its channels ordered by Description.
        /// </summary>
        private List<DataSource> GetValues()
        {
            List<DataSource> list = default;
            DraraLixDbContext dbContext = default;
            Source source = default;
            Channel channel = default;
            DataSource item = default;
            DataSource noneItem = default;

            try
            {
                list = new List<DataSource>();
                noneItem = new DataSource();
                noneItem.SourceId = 0;
                noneItem.ChannelId = 0;
                list.Add(noneItem);
                dbContext = new DraraLixDbContext();
                try
                {
                    IEnumerator<Source> sources = dbContext.Set<Source>().OrderBy(s => s.Tag).GetEnumerator();
                    try
                    {
                        while (sources.MoveNext())
                        {
                            source = sources.Current;
                            // Channels are ordered within each source, so the list keeps them
                            // grouped under their source.
                            IEnumerator<Channel> channels = source.Channels.OrderBy(c => c.Description).GetEnumerator();
                            try
                            {
                                while (channels.MoveNext())
                                {
                                    channel = channels.Current;
                                    item = new DataSource();
                                    item.SourceId = source.Id;
                                    // The source description is copied into every channel entry,
                                    // and Display uses it to prefix or collapse the label.
                                    item.SourceDescription = source.Description;
                                    item.ChannelId = channel.Id;
                                    item.ChannelDescription = channel.Description;
                                    list.Add(item);
                                }
                            }
                            finally
                            {
                                if (channels != null)
                                {
                                    channels.Dispose();
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (sources != null)
                        {
                            sources.Dispose();
                        }
                    }
                }
                finally
                {
                    if (dbContext != null)
                    {
                        dbContext.Dispose();
                    }
                }

                return list;
            }
            catch (Exception exception)
            {
                // Logs the last source and channel reached and the partly built list, which helps
                // locate the row that failed.
                ExceptionLogger.Log(exception, this, list, dbContext, source, channel, item, noneItem);
                throw;
            }
        }
    }
}

namespace Singletons
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Carries a string-to-string map and an optional exception. Values returns the same dictionary
    /// object given to the constructor, not a copy, so changes made through it are seen by every
    /// holder.
    /// </summary>
    internal sealed class DictionaryEventArgs : EventArgs
    {
        internal Dictionary<string, string> ValueMap;
        internal Exception ProblemException;

        internal DictionaryEventArgs(Dictionary<string, string> values, Exception problem)
        {
            this.ValueMap = values;
            this.ProblemException = problem;
        }

        public Dictionary<string, string> Values
        {
            get
            {
                return this.ValueMap;
            }
        }

        public Exception Problem
        {
            get
            {
                return this.ProblemException;
            }
        }
    }
}
