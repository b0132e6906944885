using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Reflection;

using GSF;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.Migrations;
using DraraLix.DataLayer.Interfaces;
using DraraLix.Licensing;
using Action = DraraLix.DataLayer.DataClasses.Action;
using SerialPort = DraraLix.DataLayer.DataClasses.SerialPort;
using Container = DraraLix.DataLayer.DataClasses.Container;

namespace DraraLix.DataLayer.EfClasses
{
    /// <summary>
    /// Represents a strongly-typed <see cref="DbContext"/>.
    /// </summary>
    public class DraraLixDbContext : DbContext, IDraraLixDbContext
    {
        private readonly bool _traceEnabled;
        /// <summary>
        /// The field is static, so the type set by whichever context was built last applies to
        /// every instance in the process.
        /// </summary>
        private static DatabaseType m_databaseType;

        #region [ Constructors ]

        /// <summary>
        /// Creates a new <see cref="DraraLixDbContext"/> instance based on a previously established <see cref="DbConnection"/>.
        /// </summary>
        /// <param name="connection">The <see cref="DbConnection"/> to build on.</param>
        public DraraLixDbContext(DbConnection connection) : base(connection, true)
        {
            // Callers that pass their own connection always get the Effort type. The context owns
            // that connection and disposes it with itself.
            DatabaseType = DatabaseType.Effort;
            // SetInitializer is process-wide, not per context. It applies to every
            // DraraLixDbContext created afterwards.
            Database.SetInitializer(new MigrateDatabaseToLatestVersion<DraraLixDbContext, Configuration>());
            // The database is created immediately instead of waiting for the first query.
            Database.CreateIfNotExists();
        }
        
        /// <summary>
        /// Creates a new DraraLixDbContext instance using either connection string or Application Name configuration string to determine database connection.
        /// </summary>
        public DraraLixDbContext()
        {
            // Only the machine-level variable is read. A user-level or process-level value does
            // not enable tracing.
            string traceSetting = Environment.GetEnvironmentVariable(DraraLixLicense.TraceSettingName, EnvironmentVariableTarget.Machine);

            // The comparison ignores case, so "TRUE" also enables tracing. Any other value, or no
            // value, leaves tracing off.
            if (traceSetting != null && traceSetting.ToLower().Equals("true"))
                _traceEnabled = true;

            // MsSql is the fallback when the provider name matches none of the prefixes below.
            DatabaseType = DatabaseType.MsSql;

            // The provider is told apart by the connection class's namespace prefix, not by the
            // connection string. The type is always known here, so the null checks below never
            // take effect.
            string provider = Database.Connection.GetType().FullName;

            if ((object)provider != null && provider.StartsWith("MySql.Data"))
                DatabaseType = DatabaseType.MySql;

            if ((object)provider != null && provider.StartsWith("Oracle.DataAccess"))
                DatabaseType = DatabaseType.Oracle;

            if ((object)provider != null && provider.StartsWith("Effort"))
                DatabaseType = DatabaseType.Effort;
            
            Database.SetInitializer(new MigrateDatabaseToLatestVersion<DraraLixDbContext, Configuration>());
            // CommandTimeout is in seconds. Convert.ToInt32 throws if the setting cannot be
            // parsed, which makes this constructor fail.
            ObjectContext.CommandTimeout = Convert.ToInt32(AppSettings.AppSettings.Instance.LongCommandTimeout);
        }


        #endregion

        #region [ Properties ]
        public static DatabaseType DatabaseType
        {
            get
            {
                return m_databaseType;
            }
            private set
            {
                m_databaseType = value;
            }
        }

        public DbSet<Parameter> Parameters { get; set; }

        public DbSet<Group> Groups { get; set; }

        public DbSet<LogItem> Logging { get; set; }

        public DbSet<Source> Sources { get; set; }

        public DbSet<Channel> Channels { get; set; }

        public DbSet<ServerState> ServerStateLogging { get; set; }

        public DbSet<RecordedValue> RecordedValues { get; set; }

        public DbSet<RecordedValueHistory> RecordedValuesHistory { get; set; }

        public DbSet<Recovery> Recoveries { get; set; }

        public DbSet<Command> Commands { get; set; }

        public DbSet<Screen> Screens { get; set; }

        public DbSet<ScreenElement> ScreenElements { get; set; }

        public DbSet<Action> Actions { get; set; }

        public DbSet<ActionLine> ActionLines { get; set; }

        public DbSet<SerialPort> SerialPorts { get; set; }

        public DbSet<Unit> Units { get; set; }

        public DbSet<Link> Links { get; set; }

        public DbSet<SelectionGroup> SelectionGroups { get; set; }

        public DbSet<SelectionGroupSource> SelectionGroupSources { get; set; }

        public DbSet<SelectionGroupChannel> SelectionGroupChannels { get; set; }

        public DbSet<Report> Reports { get; set; }

        public DbSet<Sched_Blob_Trigger> Sched_Blob_Triggers { get; set; }

        public DbSet<Sched_Calendar> Sched_Calendars { get; set; }

        public DbSet<Sched_Cron_Trigger> Sched_Cron_Triggers { get; set; }

        public DbSet<Sched_Fired_Trigger> Sched_Fired_Triggers { get; set; }

        public DbSet<Sched_Job_Detail> Sched_Job_Details { get; set; }

        public DbSet<Sched_Lock> Sched_Locks { get; set; }

        public DbSet<Sched_Paused_Trigger_Grp> Sched_Paused_Trigger_Grps { get; set; }

        public DbSet<Sched_Scheduler_State> Sched_Scheduler_States { get; set; }

        public DbSet<Sched_Simple_Trigger> Sched_Simple_Triggers { get; set; }

        public DbSet<Sched_Simprop_Trigger> Sched_Simprop_Triggers { get; set; }

        public DbSet<Sched_Trigger> Sched_Triggers { get; set; }

        public DbSet<PqdifFile> PqdifFiles { get; set; }

        public DbSet<Container> Containers { get; set; }
        
        public DbSet<DataSource> DataSources { get; set; }
        
        public DbSet<CustomSource> CustomSources { get; set; }
        
        public DbSet<MonitorSetting> MonitorSettings { get; set; }
        
        public DbSet<Observation> Observations { get; set; }
        
        public DbSet<ChannelDefinition> ChannelDefinitions { get; set; }
        
        public DbSet<ChannelSetting> ChannelSettings { get; set; }
        
        public DbSet<ChannelInstance> ChannelInstances { get; set; }
        
        public DbSet<SeriesDefinition> SeriesDefinitions { get; set; }

        public DbSet<SeriesInstance> SeriesInstances { get; set; }

        /// <summary>
        /// Always returns true; no schema check is performed.
        /// </summary>
        public bool IsDatabaseCompatible { get { return true; } }

        /// <summary>
        /// Gauges if the context has any entities that have been changed.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                try
                {
                    // See if any entries have been changed since last save
                    // and also include any deleted entities
                    return NumberOfChanges > 0;
                }
                catch (Exception ex)
                {
                    if (_traceEnabled)
                        Trace.WriteLine("EfClasses.DraraLixDbContext.HasChanges error - " + ex.ToString());

                    if (_traceEnabled)
                        Trace.TraceError(ex.Message);

                    // If the change count cannot be read, callers are told there are changes. That
                    // keeps an unsaved-work prompt from being skipped silently.
                    return true;
                }
            }
        }
        /// <summary>
        /// Gets a boolean value that indicates if the database has new entities added to the context.
        /// </summary>
        public bool HasNewEntities
        {
            get { return ChangeTracker.Entries().Any(e => e.State == EntityState.Added); }
        }
        /// <summary>
        /// Gets a boolean value that indicates if the context has entities that have been modified.
        /// </summary>
        public bool HasModifiedEntities
        {
            get { return ChangeTracker.Entries().Any(e => e.State == EntityState.Modified); }
        }
        /// <summary>
        /// Gets a boolean value that indicates if the context has entities that have been marked for deletion.
        /// </summary>
        public bool HasDeletedEntities
        {
            get { return ChangeTracker.Entries().Any(e => e.State == EntityState.Deleted); }
        }
        /// <summary>
        /// Gets the number of changes that the context has. (Includes deleted entities)
        /// </summary>
        public int NumberOfChanges
        {
            get
            {
                try
                {
                    // Get count of all modified entities plus deleted entities
                    if (ChangeTracker != null && ChangeTracker.Entries() != null && ChangeTracker.Entries().Any())
                        return ChangeTracker.Entries()
                            .Count(e => e.State != EntityState.Unchanged && e.State != EntityState.Detached);

                    return 0;
                }
                catch (Exception ex)
                {
                    if (_traceEnabled)
                        Trace.WriteLine("EfClasses.DraraLixDbContext.NumberOfChanges error - " + ex.ToString());

                    if (_traceEnabled)
                        Trace.TraceError(ex.Message);

                    // Reports one change on failure, so HasChanges stays true, which matches its
                    // own fallback.
                    return 1;
                }
            }
        }
        /// <summary>
        /// Gauges if the context has any entities where there are validation errors
        /// </summary>
        public bool HasValidationErrors
        {
            get
            {
                // Get all entities with validation errors
                IEnumerable<IDataErrorInfo> withErrors = ChangeTracker.Entries()
                    .Where(e => e.State == EntityState.Added || e.State == EntityState.Modified)
                    .Select(e => e.Entity).OfType<IDataErrorInfo>();

                // Check for validation errors in the data
                foreach (IDataErrorInfo entity in withErrors)
                {
                    // Check for property errors for all properties in the selected entity
                    if (entity.GetType().GetProperties().Select(property => entity[property.Name]).Any(columnError => (object)columnError != null))
                        return true;

                    // Check for "entity error" on the selected entity
                    string error = entity.Error;

                    if ((object)error != null)
                        return true;
                }

                return false;
            }
        }
        /// <summary>
        /// Gets the underlying <see cref="ObjectContext"/>.
        /// </summary>
        public ObjectContext ObjectContext
        {
            get
            {
                return ((IObjectContextAdapter)this).ObjectContext;
            }
        }
        #endregion
        #region [ Methods ]
        /// <summary>
        /// Gets the number of added entities of type Channel that have a source of type PythagorasScadaDb
        /// </summary>
        public int UnsavedPoints
        {
            get
            {
                // Get all entities with pending saves
                if (ChangeTracker == null || ChangeTracker.Entries() == null)

                    return 0;

                // Any Added channel whose Source is null throws here, because Source is
                // dereferenced without a check. The match is a case-insensitive substring test on
                // the source path and name.
                return ChangeTracker.Entries<Channel>()
                    .Count(e => e.State == EntityState.Added && e.Entity.Source.SourcePathAndName.ToLower().Contains("PYTHAGORASSCADADB"));
                
            }
        }

        /// <summary>
        /// Seeds the data for Test 
        /// </summary>
        public void SeedTestData()
        {
            // The second SaveChanges needs the first to have committed unit ...03, because the
            // serial port refers to it through UnitID.
            Unit testUnit1 = null;
            Unit testUnit2 = null;
            Unit testUnit3 = null;

            SerialPort testSerialPort1 = null;
            #region Create Units 

            var testUnit1Entity = Units;

            testUnit1 = new Unit();
            // The IDs are fixed, so calling this a second time against the same database tries to
            // insert duplicate keys, and the first SaveChanges fails.
            testUnit1.ID = Guid.Parse("00000000-0000-0000-0000-000000000001");
            testUnit1.AdapterName = "LWT_Unit_1";
            testUnit1.Description = "LWT_Unit_1";
            testUnit1.AdapterType = "1";
            testUnit1.LoadOrder = 1.0;
            testUnit1.Enabled = true;
            testUnit1.NodeID = "fe95896f-a1c6-4748-9adb-d4bf5d354532";
            // ModifiedBy and ModifiedOn do not need to be set here; SaveChanges stamps them when
            // the entity has those properties.
            testUnit1.CreatedOn = DateTime.Now;
            testUnit1Entity.Add(testUnit1);


            var testUnit2Entity = Units;
            testUnit2 = new Unit();
            testUnit2.ID = Guid.Parse("00000000-0000-0000-0000-000000000002");
            testUnit2.AdapterName = "LWT_Unit_2";
            testUnit2.Description = "LWT_Unit_2";
            testUnit2.AdapterType = "2";
            testUnit2.LoadOrder = 1.0;
            testUnit2.Enabled = true;
            testUnit2.NodeID = "fe95896f-a1c6-4748-9adb-d4bf5d354532";
            testUnit2.CreatedOn = DateTime.Now;
            testUnit2Entity.Add(testUnit2);

            var testUnit3Entity = Units;
            testUnit3 = new Unit();
            testUnit3.ID = Guid.Parse("00000000-0000-0000-0000-000000000003");
            testUnit3.AdapterName = "LWT_Unit_3";
            testUnit3.Description = "LWT_Unit_3";
            testUnit3.AdapterType = "3";
            testUnit3.LoadOrder = 1.0;
            testUnit3.Enabled = true;
            testUnit3.NodeID = "fe95896f-a1c6-4748-9adb-d4bf5d354532";
            testUnit3.CreatedOn = DateTime.Now;
            testUnit3Entity.Add(testUnit3);

            // The saves go through the overridden SaveChanges, so the test entities must also pass
            // their IDataErrorInfo checks.
            int unitSaveResults = SaveChanges();

            #endregion
            #region Create Serial Port 
            var serialPortEntity = SerialPorts;

            testSerialPort1 = new SerialPort();
            testSerialPort1.UnitID = Guid.Parse("00000000-0000-0000-0000-000000000003");
            testSerialPort1.Name = "Serial 1";
            // The serial line settings are 19200 baud, 8 data bits, no parity and two stop bits.
            testSerialPort1.BaudRate = 19200;
            testSerialPort1.Parity = Parity.None;
            testSerialPort1.DataBits = 8;
            testSerialPort1.StopBit = StopBits.Two;
            testSerialPort1.NodeID = "fe95896f-a1c6-4748-9adb-d4bf5d354532";
            testSerialPort1.CreatedOn = DateTime.Now;
            var testSerialPort2 = serialPortEntity.Add(testSerialPort1);

            int saveResults = SaveChanges();
            #endregion
        }
        /// <summary>
        /// Configures the default schema that the context will use to identify database tables.
        /// </summary>
        /// <param name="modelBuilder">The <see cref="DbModelBuilder"/> to use.</param>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            #region [ Entity Mappings ]

            // Every entity type needs its mapping registered here to get table and column
            // configuration. Only some of these mapped types also have a DbSet property above.
            modelBuilder.Configurations.Add(new Action_Mapping());
            modelBuilder.Configurations.Add(new ActionLine_Mapping());
            modelBuilder.Configurations.Add(new Alarm_Mapping());
            modelBuilder.Configurations.Add(new Channel_Mapping());
            modelBuilder.Configurations.Add(new ChannelDefinition_Mapping());
            modelBuilder.Configurations.Add(new ChannelInstance_Mapping());
            modelBuilder.Configurations.Add(new ChannelSetting_Mapping());
            modelBuilder.Configurations.Add(new Command_Mapping());
            modelBuilder.Configurations.Add(new Container_Mapping());
            modelBuilder.Configurations.Add(new CustomSource_Mapping());
            modelBuilder.Configurations.Add(new DataSource_Mapping());
            modelBuilder.Configurations.Add(new Group_Mapping());
            modelBuilder.Configurations.Add(new Link_Mapping());
            modelBuilder.Configurations.Add(new LogItem_Mapping());
            modelBuilder.Configurations.Add(new Parameter_Mapping());
            modelBuilder.Configurations.Add(new PqdifFile_Mapping());
            modelBuilder.Configurations.Add(new MonitorSetting_Mapping());
            modelBuilder.Configurations.Add(new Observation_Mapping());
            modelBuilder.Configurations.Add(new SeriesDefinition_Mapping());
            modelBuilder.Configurations.Add(new SeriesInstance_Mapping());
            modelBuilder.Configurations.Add(new RecordedValue_Mapping());
            modelBuilder.Configurations.Add(new RecordedValueHistory_Mapping());
            modelBuilder.Configurations.Add(new Recovery_Mapping());
            modelBuilder.Configurations.Add(new Report_Mapping());
            modelBuilder.Configurations.Add(new Sched_Blob_Trigger_Mapping());
            modelBuilder.Configurations.Add(new Sched_Calendar_Mapping());
            modelBuilder.Configurations.Add(new Sched_Cron_Trigger_Mapping());
            modelBuilder.Configurations.Add(new Sched_Fired_Trigger_Mapping());
            modelBuilder.Configurations.Add(new Sched_Job_Detail_Mapping());
            modelBuilder.Configurations.Add(new Sched_Lock_Mapping());
            modelBuilder.Configurations.Add(new Sched_Paused_Trigger_Grp_Mapping());
            modelBuilder.Configurations.Add(new Sched_Scheduler_State_Mapping());
            modelBuilder.Configurations.Add(new Sched_Simple_Trigger_Mapping());
            modelBuilder.Configurations.Add(new Sched_Simprop_Trigger_Mapping());
            modelBuilder.Configurations.Add(new Sched_Trigger_Mapping());
            modelBuilder.Configurations.Add(new Screen_Mapping());
            modelBuilder.Configurations.Add(new ScreenDateTimeElement_Mapping());
            modelBuilder.Configurations.Add(new ScreenLevelIndicator_Mapping());
            modelBuilder.Configurations.Add(new ScreenNumericDisplay_Mapping());
            modelBuilder.Configurations.Add(new ScreenPushButton_Mapping());
            modelBuilder.Configurations.Add(new ScreenRadialGauge_Mapping());
            modelBuilder.Configurations.Add(new ScreenStateLed_Mapping());
            modelBuilder.Configurations.Add(new ScreenSwitch_Mapping());
            modelBuilder.Configurations.Add(new ScreenTextElement_Mapping());
            modelBuilder.Configurations.Add(new ScreenToggleSwitch_Mapping());
            modelBuilder.Configurations.Add(new ScreenValueDisplay_Mapping());
            modelBuilder.Configurations.Add(new ScreenGraphElement_Mapping());
            modelBuilder.Configurations.Add(new ScreenHotSpot_Mapping());
            modelBuilder.Configurations.Add(new ScreenImage_Mapping());
            modelBuilder.Configurations.Add(new ScreenDeviceElement_Mapping());
            // The base ScreenElement mapping is registered alongside the mappings of the concrete
            // screen element types.
            modelBuilder.Configurations.Add(new ScreenElement_Mapping());
            modelBuilder.Configurations.Add(new SelectionGroup_Mapping());
            modelBuilder.Configurations.Add(new SelectionGroupChannel_Mapping());
            modelBuilder.Configurations.Add(new SelectionGroupSource_Mapping());
            modelBuilder.Configurations.Add(new SerialPort_Mapping());
            modelBuilder.Configurations.Add(new ServerState_Mapping());
            modelBuilder.Configurations.Add(new Source_Mapping());
            modelBuilder.Configurations.Add(new Unit_Mapping());

            #endregion
        }
        /// <summary>
        /// Invokes the base <see cref="DbContext"/> save function
        /// </summary>
        /// <returns>The number of state entries written to the database.</returns>
        public int BaseSaveChanges()
        {
            return base.SaveChanges();
        }
        /// <summary>
        /// Saves changes made in the context to the database.
        /// </summary>
        /// <exception cref="Exception">Thrown if context has validation errors.</exception>
        /// <returns>The number of state entries written to the database.</returns>
        [Localizable(false)]
        public override int SaveChanges()
        {
            // Get all entities with validation errors
            IEnumerable<IDataErrorInfo> withErrors = ChangeTracker.Entries().Where(e => e.State == EntityState.Added || e.State == EntityState.Modified).Select(e => e.Entity).OfType<IDataErrorInfo>();
            string error;

            // Check for validation errors in the data
            foreach (IDataErrorInfo entity in withErrors)
            {
                // The indexer is called for every public property, navigation properties included.
                // An entity's IDataErrorInfo must therefore return null for names it does not
                // validate, or every save of it fails.
                foreach (PropertyInfo property in entity.GetType().GetProperties())
                {
                    error = entity[property.Name];

                    if ((object)error != null)
                    {
                        if (_traceEnabled)
                            Trace.WriteLine("EfClasses.DraraLixDbContext.SaveChanges adding exception for property " + property.Name + " " + error);

                        throw new Exception(string.Format("Exception adding property {0} with value '{1}' to DraraLixDbContext.", property.Name, error));
                    }
                }

                error = entity.Error;

                if ((object)error != null)
                    throw new Exception("Exception adding entity with error: " + error);
            }

            // Mark added and modified entities with the modifying user and date
            var entriesWithPossibleDateIssue = ChangeTracker.Entries().Where(e => (e.State == EntityState.Added || e.State == EntityState.Modified || e.State == EntityState.Deleted));
            foreach (var e in entriesWithPossibleDateIssue)
            {
                // Entry.Property throws when the entity has no ModifiedBy or ModifiedOn property.
                // The empty catch makes that a per-entity skip, so the other entries are still
                // stamped and the save still runs.
                try
                {
                    if (e.State == System.Data.Entity.EntityState.Added || e.State == EntityState.Modified)
                    {
                        e.Property("ModifiedBy").CurrentValue = UserInfo.CurrentUserID; 
                        e.Property("ModifiedOn").CurrentValue = DateTime.Now;
                    }

                }
                catch { } //entity doesn't have these settable properties.  Nothing to worry about
            }
            


            // Only the stamps are added here. Entity Framework's own validation still runs inside
            // the base save.
            return base.SaveChanges();
        }

        /// <summary>
        /// Undo all changes of type modified made in the context to the database.
        /// </summary>
        public void UndoChanges()
        {
            // Get all "modified" entities
            IEnumerable<DbEntityEntry> withErrors = ChangeTracker.Entries().Where(e => e.State == EntityState.Modified);

            // Refresh changes entry states while this lazy query is being enumerated.
            foreach (DbEntityEntry entity in withErrors)
            {
                // Revert changes of all entities of type modified
                ObjectContext.Refresh(RefreshMode.StoreWins, entity.Entity);
            }
        }

        public ObjectStateEntry GetState(object entity)
        {
            // This throws if the entity is not tracked by this context.
            return ObjectContext.ObjectStateManager.GetObjectStateEntry(entity);
        }

        /// <summary>
        /// Change tracker reference.
        /// </summary>
        DbChangeTracker IDraraLixDbContext.ChangeTracker
        {
            get
            {
                return ChangeTracker;
            }
        }
        /// <summary>
        /// Entry.
        /// </summary>
        /// <param name="q">Parameter q.</param>
        /// <returns>DbEntityEntry instance.</returns>
        DbEntityEntry IDraraLixDbContext.Entry(object q)
        {
            return Entry(q);
        }
        /// <summary>
        /// DBContext reference.
        /// </summary>
        Database IDraraLixDbContext.Database
        {
            get
            {
                return Database;
            }
        }
        /// <summary>
        /// GetValidationErrors.
        /// </summary>
        /// <returns>DbEntityValidationResult Enumerable.</returns>
        IEnumerable<DbEntityValidationResult> IDraraLixDbContext.GetValidationErrors()
        {
            return GetValidationErrors();
        }

        #endregion
    }
}
