/*
 * Carries a deleted source's identifier, given to the constructor and still writable afterward
 * through a public setter.
 */
namespace DraraLix.Common.Messages
{
    public class SourceDeletedMessage
    {
        //
        // Constructeur
        //
        public SourceDeletedMessage(int sourceId)
        {
            SourceId = sourceId;
        }
        
        //
        // Fonctions propriétés
        //
        public int SourceId { get; set; }
    }
}
