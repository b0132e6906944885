#pragma warning disable 1591

namespace DraraLix.DataLayer.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class DbChanges20130702 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(DbChanges20130702));
        
        string IMigrationMetadata.Id
        {
            get { return "201311151449455_DbChanges20130702"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}

#pragma warning restore 1591
