namespace Infragistics.Controls.Maps {
	
	
	
	/// <summary>
	/// Lists the types of data that can be assigned to fields in a database (.dbf) file constructed according to the dBASE III+ specification.
	/// </summary>
	/// <remarks>
	/// For more information on this specification see http://shapelib.maptools.org/dbf_index.html.
	/// </remarks>
	public enum XBaseDataType {
		
		
		
		/// <summary>
		/// A field containing string data.
		/// </summary>
		Character = 0, 
		
		/// <summary>
		/// A field containing numeric data.
		/// </summary>
		Number = 1, 
		
		/// <summary>
		/// A field containing true or false data.
		/// </summary>
		Logical = 2, 
		
		/// <summary>
		/// A field containing a date.
		/// </summary>
		Date = 3, 
		
		/// <summary>
		/// A field containing string data.
		/// </summary>
		Memo = 4, 
		
		/// <summary>
		/// A field containing a floating point number.
		/// </summary>
		FloatingPoint = 5, 
		
		/// <summary>
		/// A field containing binary data.
		/// </summary>
		Binary = 6, 
		
		/// <summary>
		/// A field containing information that is a  combination of Character and Number data.
		/// </summary>
		General = 7, 
		
		/// <summary>
		/// A field containing character data associated  with an OLE object, for example an MS Word document or an Excel spreadsheet.
		/// </summary>
		Picture = 8, 
		
		/// <summary>
		/// A field containing currency data.
		/// </summary>
		Currency = 9, 
		
		/// <summary>
		/// A field containing a data, time pair.
		/// </summary>
		DateTime = 10, 
		
		/// <summary>
		/// A field containing an integer.
		/// </summary>
		Integer = 11, 
		
		/// <summary>
		/// A field containing variable-length data.
		/// </summary>
		VariField = 12, 
		
		/// <summary>
		/// A field containing any type of data (the  Access 97 Ole Object equivalence).
		/// </summary>
		Variant = 13, 
		
		/// <summary>
		/// A field containing an 8 byte time stamp (the  Access 97 Time stamp equivalence).
		/// </summary>
		Timestamp = 14, 
		
		/// <summary>
		/// A field containing a 64 bit Floating Point  number (the Access97 Double equivalence).
		/// </summary>
		Double = 15, 
		
		/// <summary>
		/// A field containing an auto-incrementing value.
		/// </summary>
		AutoIncrement = 16,
	}
}
