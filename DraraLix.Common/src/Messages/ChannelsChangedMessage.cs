/*
 * Carries a source identifier and a channel identifier, both set by the constructor and still
 * writable afterward through public setters.
 */
namespace DraraLix.Common.Messages
{
    public class ChannelsChangedMessage
    {
        //
        // Constructeur
        //
        public ChannelsChangedMessage(int sourceId, int channelId)
        {
            SourceId = sourceId;
            ChannelId = channelId;
        }
        
        //
        // Fonctions propriétés
        //
        public int SourceId { get; set; }

        public int ChannelId { get; set; }
    }
}
