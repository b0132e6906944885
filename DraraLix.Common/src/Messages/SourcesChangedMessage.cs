/*
 * Holds one source identifier set by the constructor; it has the same shape as
 * SourceDeletedMessage but is a distinct type, so the two can be told apart by type.
 */
namespace DraraLix.Common.Messages
{
    public class SourcesChangedMessage
    {
        //
        // Constructeur
        //
        public SourcesChangedMessage(int sourceId)
        {
            SourceId = sourceId;
        }
        
        //
        // Fonctions propriétés
        //
        public int SourceId { get; set; }
    }
}
