// Stand-in for FastReport .NET's FastReport.Design.DesignerRestrictions: what the designer lets a user change.
namespace FastReport.Design
{
    public class DesignerRestrictions
    {
    }
}
