namespace DraraLix.DataLayer.DataClasses
{
	#region Enumerations

	/// <summary>
	/// The numeric values identify the action kind, so existing members keep their numbers.
	/// </summary>
	public enum ActionTypes
	{
		Email = 0,
		ModbusTcp = 1,
		ModbusRtu = 2,
		Smartcontrol = 3
	}

    #endregion    
}
