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
using DraraLix.DataLayer.DataClasses.Mapping;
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

            if (provider != null && provider.StartsWith("MySql.Data"))
                DatabaseType = DatabaseType.MySql;

            if (provider != null && provider.StartsWith("Oracle.DataAccess"))
                DatabaseType = DatabaseType.Oracle;

            if (provider != null && provider.StartsWith("Effort"))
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
                    if (entity.GetType().GetProperties().Select(property => entity[property.Name]).Any(columnError => columnError != null))
                        return true;

                    // Check for "entity error" on the selected entity
                    string error = entity.Error;

                    if (error != null)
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
                // the source's model.
                return ChangeTracker.Entries<Channel>()
                    .Count(e => e.State == EntityState.Added && e.Entity.Source.Model.ToUpper().Contains("PYTHAGORASSCADADB"));
                
            }
        }

        /// <summary>
        /// Seeds the data for Test 
        /// </summary>
        public void SeedTestData()
        {
            Unit testUnit1 = null;
            Unit testUnit2 = null;
            Unit testUnit3 = null;

            SerialPort testSerialPort1 = null;
            #region Create Units 

            var testUnit1Entity = Units;

            testUnit1 = new Unit();
            // The IDs are fixed, so calling this a second time against the same database tries to
            // insert duplicate keys, and the first SaveChanges fails.
            testUnit1.Id = Guid.Parse("00000000-0000-0000-0000-000000000001");
            testUnit1.Abbreviation = "LWT_Unit_1";
            testUnit1.Description = "LWT_Unit_1";
            testUnit1.Category = "1";
            // LastEditor and LastEditDate do not need to be set here; SaveChanges stamps them when
            // the entity has those properties.
            testUnit1.LastEditDate = DateTime.Now;
            testUnit1Entity.Add(testUnit1);


            var testUnit2Entity = Units;
            testUnit2 = new Unit();
            testUnit2.Id = Guid.Parse("00000000-0000-0000-0000-000000000002");
            testUnit2.Abbreviation = "LWT_Unit_2";
            testUnit2.Description = "LWT_Unit_2";
            testUnit2.Category = "2";
            testUnit2.LastEditDate = DateTime.Now;
            testUnit2Entity.Add(testUnit2);

            var testUnit3Entity = Units;
            testUnit3 = new Unit();
            testUnit3.Id = Guid.Parse("00000000-0000-0000-0000-000000000003");
            testUnit3.Abbreviation = "LWT_Unit_3";
            testUnit3.Description = "LWT_Unit_3";
            testUnit3.Category = "3";
            testUnit3.LastEditDate = DateTime.Now;
            testUnit3Entity.Add(testUnit3);

            // The saves go through the overridden SaveChanges, so the test entities must also pass
            // their IDataErrorInfo checks.
            int unitSaveResults = SaveChanges();

            #endregion
            #region Create Serial Port 
            var serialPortEntity = SerialPorts;

            testSerialPort1 = new SerialPort();
            testSerialPort1.Id = Guid.Parse("00000000-0000-0000-0000-000000000001");
            testSerialPort1.Name = "Serial 1";
            // The serial line settings are 19200 baud, 8 data bits, no parity and two stop bits.
            testSerialPort1.BaudRate = 19200;
            testSerialPort1.Parity = Parity.None;
            testSerialPort1.DataBits = 8;
            testSerialPort1.StopBits = StopBits.Two;
            testSerialPort1.LastEditDate = DateTime.Now;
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

            // The entities that have a mapping get their table and column configuration here;
            // the others are mapped by EF's conventions from their DbSet.
            modelBuilder.Configurations.Add(new ChannelMap());
            modelBuilder.Configurations.Add(new PqdifChannelDefinitionMap());
            modelBuilder.Configurations.Add(new PqdifChannelInstanceMap());
            modelBuilder.Configurations.Add(new PqdifChannelSettingMap());
            modelBuilder.Configurations.Add(new PqdifCustomSourceMap());
            modelBuilder.Configurations.Add(new PqdifDataSourceMap());
            modelBuilder.Configurations.Add(new LinkMap());
            modelBuilder.Configurations.Add(new LogItemMap());
            modelBuilder.Configurations.Add(new PqdifMonitorSettingMap());
            modelBuilder.Configurations.Add(new PqdifObservationMap());
            modelBuilder.Configurations.Add(new PqdifSeriesDefinitionMap());
            modelBuilder.Configurations.Add(new PqdifSeriesInstanceMap());
            modelBuilder.Configurations.Add(new RecordedValueMap());
            modelBuilder.Configurations.Add(new RecordedValuesHistoryMap());
            modelBuilder.Configurations.Add(new RecoveryMap());
            modelBuilder.Configurations.Add(new ReportMap());
            modelBuilder.Configurations.Add(new Sched_Blob_TriggersMap());
            modelBuilder.Configurations.Add(new Sched_CalendarsMap());
            modelBuilder.Configurations.Add(new Sched_Cron_TriggersMap());
            modelBuilder.Configurations.Add(new Sched_Fired_TriggersMap());
            modelBuilder.Configurations.Add(new Sched_Job_DetailsMap());
            modelBuilder.Configurations.Add(new Sched_LocksMap());
            modelBuilder.Configurations.Add(new Sched_Paused_Trigger_GrpsMap());
            modelBuilder.Configurations.Add(new Sched_Scheduler_StateMap());
            modelBuilder.Configurations.Add(new Sched_Simple_TriggersMap());
            modelBuilder.Configurations.Add(new Sched_Simprop_TriggersMap());
            modelBuilder.Configurations.Add(new Sched_TriggersMap());
            modelBuilder.Configurations.Add(new ScreenMap());
            modelBuilder.Configurations.Add(new ScreenDateTimeElementMap());
            modelBuilder.Configurations.Add(new ScreenNumericDisplayMap());
            modelBuilder.Configurations.Add(new ScreenPushButtonMap());
            modelBuilder.Configurations.Add(new ScreenRadialGaugeMap());
            modelBuilder.Configurations.Add(new ScreenStateLedMap());
            modelBuilder.Configurations.Add(new ScreenSwitchMap());
            modelBuilder.Configurations.Add(new ScreenTextElementMap());
            modelBuilder.Configurations.Add(new ScreenToggleSwitchMap());
            modelBuilder.Configurations.Add(new ScreenValueDisplayMap());
            modelBuilder.Configurations.Add(new ScreenGraphElementMap());
            modelBuilder.Configurations.Add(new ScreenHotSpotMap());
            // The base ScreenElement mapping is registered alongside the mappings of the concrete
            // screen element types.
            modelBuilder.Configurations.Add(new SelectionGroupMap());
            modelBuilder.Configurations.Add(new SelectionGroupChannelMap());
            modelBuilder.Configurations.Add(new UnitMap());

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

                    if (error != null)
                    {
                        if (_traceEnabled)
                            Trace.WriteLine("EfClasses.DraraLixDbContext.SaveChanges adding exception for property " + property.Name + " " + error);

                        throw new Exception(string.Format("Exception adding property {0} with value '{1}' to DraraLixDbContext.", property.Name, error));
                    }
                }

                error = entity.Error;

                if (error != null)
                    throw new Exception("Exception adding entity with error: " + error);
            }

            // Mark added and modified entities with the modifying user and date
            var entriesWithPossibleDateIssue = ChangeTracker.Entries().Where(e => (e.State == EntityState.Added || e.State == EntityState.Modified || e.State == EntityState.Deleted));
            foreach (var e in entriesWithPossibleDateIssue)
            {
                // Entry.Property throws when the entity has no LastEditor or LastEditDate property.
                // The empty catch makes that a per-entity skip, so the other entries are still
                // stamped and the save still runs.
                try
                {
                    if (e.State == System.Data.Entity.EntityState.Added || e.State == EntityState.Modified)
                    {
                        e.Property("LastEditor").CurrentValue = UserInfo.CurrentUserID; 
                        e.Property("LastEditDate").CurrentValue = DateTime.Now;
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

        /// <summary>
        /// Gets the database server's current time.
        /// </summary>
        public DateTime DatabaseTime
        {
            get { return Database.SqlQuery<DateTime>("SELECT CURRENT_TIMESTAMP").Single(); }
        }

        /// <summary>
        /// The users registered under the installation's licence (the client's start checks for one).
        /// </summary>
        public DbSet<EmployeeLicenceUser> EmployeeLicenceUsers { get; set; }
    }
}
