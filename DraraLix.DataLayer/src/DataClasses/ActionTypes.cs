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
		Smartcontrol = 3,
		/// <summary>Pause before the next line, for the line's Timeout in milliseconds.</summary>
		Wait = 4
	}

    #endregion    
}
