/*
 * Element kinds numbered from 1; no member is 0, so a default value has no name.
 */
namespace DraraLix.DataLayer.Helpers
{
    public enum ElementType
    {
        Collection = 1,
        Scalar = 2,
        Vector = 3
    }
}
