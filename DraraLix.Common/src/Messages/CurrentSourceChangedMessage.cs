/*
 * Carries a single source identifier, given to the constructor and still writable afterward
 * because its setter is public.
 */
namespace DraraLix.Common.Messages
{
    public class CurrentSourceChangedMessage
    {
        //
        // Constructeur
        //
        public CurrentSourceChangedMessage(int sourceId)
        {
            SourceId = sourceId;
        }
        
        //
        // Fonctions propriétés
        //
        public int SourceId { get; set; }
    }
}
