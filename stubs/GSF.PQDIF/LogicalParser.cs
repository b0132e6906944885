// Stand-in for GSF.PQDIF (Grid Solutions Framework's PQDIF reader, not served).
namespace GSF.PQDIF.Logical
{
    public class LogicalParser { }
    public class ContainerRecord { }
    public class DataSourceRecord { }
    public class MonitorSettingsRecord { }
    public class ObservationRecord { }
    public class ChannelDefinition { }
    public class SeriesDefinition { }
    public class ChannelSetting { }
    public class ChannelInstance { }
    public class SeriesInstance { }
}
namespace GSF
{
}
