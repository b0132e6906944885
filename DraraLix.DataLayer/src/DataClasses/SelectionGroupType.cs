/*
 * Kinds of selection group; None is 99, so an unset value is Standard (0), not None.
 */
namespace DraraLix.DataLayer.DataClasses
{
	#region Enumerations

	public enum SelectionGroupType
	{
		Standard = 0,
		CostCenter = 1,
		ScadaList = 2,
		ScadaGraph = 3,
		None = 99
	}

	#endregion
}
