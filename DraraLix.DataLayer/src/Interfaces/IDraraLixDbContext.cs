using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Collections.Generic;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using DraraLix.DataLayer.DataClasses;

namespace DraraLix.DataLayer.Interfaces
{
    /// <summary>
    /// The contract the data layer works through, so callers and tests can use a substitute without
    /// a real database connection.
    /// </summary>
    public interface IDraraLixDbContext : System.IDisposable
    {
        DbSet<Group> Groups { get; set; }

        DbSet<Source> Sources { get; set; }

        DbSet<Channel> Channels { get; set; }

        DbSet<Parameter> Parameters { get; set; }

        DbSet<LogItem> Logging { get; set; }

        DbSet<ServerState> ServerStateLogging { get; set; }

        DbSet<RecordedValue> RecordedValues { get; set; }

        DbSet<RecordedValueHistory> RecordedValuesHistory { get; set; }

        DbSet<Recovery> Recoveries { get; set; }

        DbSet<Command> Commands { get; set; }

        DbSet<Screen> Screens { get; set; }

        DbSet<ScreenElement> ScreenElements { get; set; }

        DbSet<DataClasses.Action> Actions { get; set; }

        DbSet<ActionLine> ActionLines { get; set; }

        DbSet<SerialPort> SerialPorts { get; set; }

        DbSet<Unit> Units { get; set; }

        DbSet<Link> Links { get; set; }

        DbSet<SelectionGroup> SelectionGroups { get; set; }

        DbSet<SelectionGroupSource> SelectionGroupSources { get; set; }

        DbSet<SelectionGroupChannel> SelectionGroupChannels { get; set; }

        DbSet<Report> Reports { get; set; }

        /// <summary>
        /// The Sched_ sets map the scheduler's job-store tables, so their rows are read and written
        /// by the scheduler as well as by this code.
        /// </summary>
        DbSet<Sched_Blob_Trigger> Sched_Blob_Triggers { get; set; }

        DbSet<Sched_Calendar> Sched_Calendars { get; set; }

        DbSet<Sched_Cron_Trigger> Sched_Cron_Triggers { get; set; }

        DbSet<Sched_Fired_Trigger> Sched_Fired_Triggers { get; set; }

        DbSet<Sched_Job_Detail> Sched_Job_Details { get; set; }

        DbSet<Sched_Lock> Sched_Locks { get; set; }

        DbSet<Sched_Paused_Trigger_Grp> Sched_Paused_Trigger_Grps { get; set; }

        DbSet<Sched_Scheduler_State> Sched_Scheduler_States { get; set; }

        DbSet<Sched_Simple_Trigger> Sched_Simple_Triggers { get; set; }

        DbSet<Sched_Simprop_Trigger> Sched_Simprop_Triggers { get; set; }

        DbSet<Sched_Trigger> Sched_Triggers { get; set; }

        DbSet<PqdifFile> PqdifFiles { get; set; }

        DbSet<Container> Containers { get; set; }

        DbSet<DataSource> DataSources { get; set; }

        DbSet<CustomSource> CustomSources { get; set; }

        DbSet<MonitorSetting> MonitorSettings { get; set; }

        DbSet<Observation> Observations { get; set; }

        DbSet<ChannelDefinition> ChannelDefinitions { get; set; }

        DbSet<ChannelSetting> ChannelSettings { get; set; }

        DbSet<ChannelInstance> ChannelInstances { get; set; }

        DbSet<SeriesDefinition> SeriesDefinitions { get; set; }

        DbSet<SeriesInstance> SeriesInstances { get; set; }

        /// <summary>
        /// Gives the lower-level context for operations the DbContext API does not expose, such as
        /// state entries.
        /// </summary>
        ObjectContext ObjectContext { get; }

        /// <summary>
        /// Returns the tracking entry of an entity, from which its added, modified or deleted state
        /// can be read.
        /// </summary>
        ObjectStateEntry GetState(object entity);

        /// <summary>
        /// Validates tracked entities without saving, so errors can be reported before SaveChanges
        /// would throw.
        /// </summary>
        IEnumerable<DbEntityValidationResult> GetValidationErrors();

        /// <summary>
        /// Gets a <see cref="System.Data.Entity.Database"/> for the context.
        /// </summary>
        Database Database { get; }

        /// <summary>
        /// Gets a value indicating whether there are changes in the database.
        /// Not a part of DbContext class to ensure same functionality even if we change data access technology (like wcf service etc.).
        /// </summary>
        bool HasChanges { get; }

        /// <summary>
        /// The three flags split HasChanges by entity state, letting callers react only to deletes,
        /// edits or inserts.
        /// </summary>
        bool HasDeletedEntities { get; }

        bool HasModifiedEntities { get; }

        bool HasNewEntities { get; }

        /// <summary>
        /// A count of tracked entities with pending changes; zero means a save would write nothing.
        /// </summary>
        int NumberOfChanges { get; }

        /// <summary>
        /// Gets a value indicating whether there are validation errors in the database.
        /// Not a part of DbContext class to ensure same functionality even if we change data access technology (like wcf service etc.).
        /// </summary>
        bool HasValidationErrors { get; }

        /// <summary>
        /// Gets a value indicating whether database model is compatible with the current code
        /// </summary>
        bool IsDatabaseCompatible { get; }

        /// <summary>
        /// Gets the number of unsaved Points
        /// </summary>
        int UnsavedPoints { get; }

        /// <summary>
        /// Changes for the underlying <see cref="DbContext"/> should guarded by an install key.
        /// So this is just a shortcut for calling <see cref="DbContext.SaveChanges"/>
        /// </summary>
        int BaseSaveChanges();

        /// <summary>
        /// Changes of the underlying <see cref="DbContext"/> should guarded by an install key.
        /// So this is just a shortcut for calling <see cref="DbContext.SaveChanges"/>
        /// </summary>
        int SaveChanges();

        /// <summary>
        /// Undoes all changes in the context.
        /// </summary>
        void UndoChanges();

        /// <summary>
        /// Changes for the underlying <see cref="DbContext"/> should guarded by an install key.
        /// So this is just a shortcut for calling <see cref="DbContext.Entry"/>
        /// </summary>
        DbEntityEntry Entry(object entity);

        /// <summary>
        /// Exposes the change tracker so callers can inspect or detect changes on tracked entities
        /// directly.
        /// </summary>
        DbChangeTracker ChangeTracker { get; }

        /// <summary>
        /// Fills the database with sample data, so it belongs only with test or demo databases,
        /// never live measurement data.
        /// </summary>
        void SeedTestData();

        /// <summary>
        /// Gets the database server's current time.
        /// </summary>
        System.DateTime DatabaseTime { get; }
    }
}
