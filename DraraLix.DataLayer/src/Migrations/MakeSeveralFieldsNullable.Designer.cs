#pragma warning disable 1591

namespace DraraLix.DataLayer.Migrations {
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class MakeSeveralFieldsNullable : IMigrationMetadata {
        private readonly ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(MakeSeveralFieldsNullable));
        
        string IMigrationMetadata.Id {
            get { return "201309111922484_MakeSeveralFieldsNullable"; }
        }
        
        string IMigrationMetadata.Source {
            get { return null; }
        }
        
        string IMigrationMetadata.Target {
            get { return Resources.GetString("Target"); }
        }
    }
}

#pragma warning restore 1591
